// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>At which parts of the objects under it a tool's cursor is placed.</summary>
    [Flags]
    public enum SnapOnObjectFlags
    {
        None = 0,
        Points = 1,
        Edges = 2,
        Faces = 4,
        All = Points | Edges | Faces,
    }
}
