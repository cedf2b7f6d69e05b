// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
    /// <summary>Raised while a properties dialog collects its pages: handlers add theirs.</summary>
    public class AddDialogPagesEventArgs : EventArgs
    {
        /// <summary>The pages are asked for through a page provider's arguments.</summary>
        public AddDialogPagesEventArgs(CyDialogPageArgs pageArgs)
        {
            PageArgs = pageArgs;
        }

        public CyDialogPageArgs PageArgs { get; private set; }

        public AddDialogPagesEventArgs(CyPageDialog pageDialog)
            : this(pageDialog, null)
        {
        }

        public AddDialogPagesEventArgs(CyPageDialog pageDialog, CyPageNode parentPageNode)
        {
            PageDialog = pageDialog;
            ParentPageNode = parentPageNode;
        }

        public CyPageDialog PageDialog { get; private set; }

        /// <summary>The dialog's top level pages.</summary>
        public CyDialogPageContainer PageContainer
        {
            get { return PageDialog.PageContainer; }
        }

        /// <summary>The page that new pages go under, or null for the top level.</summary>
        public CyPageNode ParentPageNode { get; private set; }
    }
}
