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
        Enabled = 0x20,
        IgnoreBefore = 0x40,
        Edges = 0x80,
        PlanningObjects = 0x100,
        Sketch = 0x200,
        Element = 0x400,
        wall = 0x800,
        SHOWOBJECTSNAPGLYPH = 0x1000,
        NoObjectSnap = 0x2000,
        NoAutosnap = 0x4000,
        /// <summary>Snaps on the corners of an object's bounding box.</summary>
        BoundaryBoxPoint = 0x8000,
        /// <summary>Snaps on points of two objects (their intersection).</summary>
        SnapOn2Obj = 0x10000,
        /// <summary>Snaps on the boundaries of drawings.</summary>
        DrawingsBouandary = 0x20000,
    }
}
