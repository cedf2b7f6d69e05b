// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>The properties dialog being built, to which plug-ins add pages.</summary>
    public class AddDialogPagesEventArgs : EventArgs
    {
        /// <summary>The pages are asked for through a page provider's arguments.</summary>
        public AddDialogPagesEventArgs(Brivelin.CyGUI.Base.CyDialogPageArgs pageArgs)
        {
            PageArgs = pageArgs;
        }

        public Brivelin.CyGUI.Base.CyDialogPageArgs PageArgs { get; private set; }

        public AddDialogPagesEventArgs(CyPageDialog pageDialog)
        {
            PageDialog = pageDialog;
        }

        public CyPageDialog PageDialog { get; }
    }
}
