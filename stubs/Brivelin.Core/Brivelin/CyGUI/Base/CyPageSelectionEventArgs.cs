// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
    /// <summary>The event data of a page being shown in its container.</summary>
    public class CyPageSelectionEventArgs : EventArgs
    {
        /// <summary>The page node being shown.</summary>
        public CyPageNode CurPageNode { get; set; }

    }
}
