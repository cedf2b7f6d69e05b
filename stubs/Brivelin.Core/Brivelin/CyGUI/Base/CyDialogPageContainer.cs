// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
    /// <summary>What holds the top level pages of a properties dialog.</summary>
    public class CyDialogPageContainer : ICyDialogPageNode
    {
        private readonly CyPageNodeCollection pageNodes = new CyPageNodeCollection();

        public CyPageNodeCollection PageNodes
        {
            get { return pageNodes; }
        }
    }
}
