// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>How a 2D view represents 3D objects.</summary>
    [Flags]
    public enum RepresentationFlags
    {
        None = 0,
        Exact3DObjects = 1,
        Contour3DObjects = 2,
        SectionHiddenLine = 4,
    }
}
