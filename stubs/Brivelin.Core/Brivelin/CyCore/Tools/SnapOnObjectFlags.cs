// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Tools
{
    /// <summary>What of an object the cursor snaps to.</summary>
    [Flags]
    public enum SnapOnObjectFlags
    {
        None = 0,
        Vertex = 1,
        EdgeCenter = 2,
        IncludeTanApp = 4,
        SearchCyclesAlways = 8,
        /// <summary>Snaps on roof coverings (roof windows, panels).</summary>
        ROOF_COVERING = 16,
    }
}
