// Stand-in for the program's missing core framework.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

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

        /// <summary>The dialog page the node shows (the node itself where it is a page).</summary>
        public CyUserDialogPage DialogPage
        {
            get { return this as CyUserDialogPage; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
