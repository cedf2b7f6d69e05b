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

        /// <summary>The node's number among its siblings (set by the dialog that builds the nodes).</summary>
        public int Index { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private CyDialogPage dialogPage;

        /// <summary>The dialog page the node shows: the one set, else the node itself where it is a page.</summary>
        public virtual CyDialogPage DialogPage
        {
            get { return dialogPage ?? (this as CyDialogPage); }
            set { dialogPage = value; }
        }

        /// <summary>The dialog's pages, set by the dialog that shows the page.</summary>
        public CyDialogPageContainer DialogPageContainer { get; set; }

        public virtual object DataObject { get; set; }
    }
}
