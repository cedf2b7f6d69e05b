// Stand-in for the program's missing core framework.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A page of a properties dialog; pages may hold sub pages.</summary>
    public class CyPageNode : UserControl, ISupportInitialize, ICyDialogPageNode
    {
        private readonly CyPageNodeCollection pageNodes = new CyPageNodeCollection();

        public CyPageNodeCollection PageNodes
        {
            get { return pageNodes; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public virtual dynamic DialogPage { get; set; }

        /// <summary>The dialog's pages, set by the dialog that shows the page.</summary>
        public CyDialogPageContainer DialogPageContainer { get; set; }

        public virtual dynamic DataObject { get; set; }
    }
}
