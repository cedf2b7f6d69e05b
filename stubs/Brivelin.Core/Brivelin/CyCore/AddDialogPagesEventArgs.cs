// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>The properties dialog being built, to which plug-ins add pages.</summary>
    public class AddDialogPagesEventArgs : EventArgs
    {
        public AddDialogPagesEventArgs(CyPageDialog pageDialog)
        {
            PageDialog = pageDialog;
        }

        public CyPageDialog PageDialog { get; }
    }
}
