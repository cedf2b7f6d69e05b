// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>How a snapping tool treats the objects attached to the one it moves.</summary>
    [Flags]
    public enum ToolSnapOptions
    {
        None = 0,
        IncludeAttached = 1,
        none = 0x2,
        SnapClearAll = 0x4,
        SnapToPointOfObject = 0x8
    }
}
