// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>Which points of an object others snap to.</summary>
    [Flags]
    public enum SnapOptions
    {
        None = 0,
        Explicit = 1,
        Centroid = 2,
        Aggregated = 4,
    }
}
