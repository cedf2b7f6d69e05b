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
        Enabled = 0x10,
        IgnoreBefore = 0x20,
        Edges = 0x40,
        PlanningObjects = 0x80,
        Sketch = 0x100,
        Element = 0x200,
        wall = 0x400,
        SHOWOBJECTSNAPGLYPH = 0x800,
        NoObjectSnap = 0x1000,
        NoAutosnap = 0x2000
    }
}
