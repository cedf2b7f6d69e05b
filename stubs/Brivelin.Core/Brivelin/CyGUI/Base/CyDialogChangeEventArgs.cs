// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A change on a dialog page.</summary>
    public class CyDialogChangeEventArgs : EventArgs
    {
        public CyDialogChangeEventArgs(DialogChangeReason reason) : this(reason, EventArgs.Empty)
        {
        }

        public CyDialogChangeEventArgs(DialogChangeReason reason, EventArgs originalArgs)
        {
            Reason = reason;
            OriginalArgs = originalArgs;
        }

        public DialogChangeReason Reason { get; }
        public EventArgs OriginalArgs { get; }
    }
}
