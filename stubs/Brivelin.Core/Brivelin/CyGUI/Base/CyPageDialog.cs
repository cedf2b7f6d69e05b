// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A dialog of pages (one per properties object).</summary>
    public class CyPageDialog : Form
    {
        /// <summary>The pages the dialog shows.</summary>
        public CyDialogPageContainer PageContainer { get; } = new CyDialogPageContainer();
    }
}
