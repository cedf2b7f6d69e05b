// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyVisu.Public
{
    /// <summary>What the cursor of a 3D view snaps to.</summary>
    [Flags]
    public enum SnapFlags
    {
        None = 0,
        SnapToVertices = 1,
        SnapToLines = 2,
        SnapToFaces = 4,
        SnapToRidges = 8,
        All = SnapToVertices | SnapToLines | SnapToFaces | SnapToRidges,
    }
}
