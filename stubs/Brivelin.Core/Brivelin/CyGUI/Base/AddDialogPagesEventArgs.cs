// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>Raised while a properties dialog collects its pages: handlers add theirs.</summary>
    public class AddDialogPagesEventArgs : EventArgs
    {
        public AddDialogPagesEventArgs(Form pageDialog, CyDialogPageContainer pageContainer, CyPageNode parentPageNode)
        {
            PageDialog = pageDialog;
            PageContainer = pageContainer;
            ParentPageNode = parentPageNode;
        }

        public Form PageDialog { get; private set; }

        public CyDialogPageContainer PageContainer { get; private set; }

        public CyPageNode ParentPageNode { get; private set; }
    }
}
