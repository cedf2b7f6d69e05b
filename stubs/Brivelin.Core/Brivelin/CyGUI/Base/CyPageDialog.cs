// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A dialog of pages (one per properties object).</summary>
    public class CyPageDialog : CyListDialog
    {
        public CyPageDialog() : base(DialogCreateFlags.Ok | DialogCreateFlags.Cancel)
        {
        }

        /// <summary>Shows the pages that the plug-ins add for the object's properties and writes them back on OK.</summary>
        public DialogResult ShowDialog(IWin32Window owner, Brivelin.CyCore.BaseObject baseObject)
        {
            return Brivelin.CyCore.PropertiesDialog.ShowPages(owner, System.Linq.Enumerable.Cast<CyDialogData>(baseObject.Properties), Text, false);
        }
    }
}
