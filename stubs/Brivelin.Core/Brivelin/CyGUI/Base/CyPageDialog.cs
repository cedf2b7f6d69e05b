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

        /// <summary>Shows the object's properties (a page each) and writes them back on OK.</summary>
        public DialogResult ShowDialog(IWin32Window owner, Brivelin.CyCore.BaseObject baseObject)
        {
            using (var dialog = new CyListDialog(DialogCreateFlags.Ok | DialogCreateFlags.Cancel))
            {
                dialog.CustomizedDialogTitle = Text;
                return dialog.ShowDialog(owner, baseObject.Properties);
            }
        }
    }
}
