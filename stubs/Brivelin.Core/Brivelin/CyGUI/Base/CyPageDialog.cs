// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A dialog of pages (one per properties object).</summary>
    public class CyPageDialog : Form
    {
        /// <summary>The pages the dialog shows.</summary>
        public class CyPageContainer
        {
            public List<CyUserDialogPage> PageNodes { get; } = new List<CyUserDialogPage>();
        }

        public CyPageContainer PageContainer { get; } = new CyPageContainer();
    }
}
