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

        /// <summary>What changed (for a tree of pages, the node chosen).</summary>
        public object Data { get; set; }
        public EventArgs OriginalArgs { get; }
    }
}
