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

        /// <summary>Shows the pages that the plug-ins add for the data the object prepares for its dialog and applies them to it on OK (<see cref="Brivelin.CyCore.BaseObject.ShowDialog(IWin32Window)"/>).</summary>
        public DialogResult ShowDialog(IWin32Window owner, Brivelin.CyCore.BaseObject baseObject)
        {
            return baseObject.ShowDialog(owner);
        }
    }
}
