// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.V2D
{
    /// <summary>Vertical alignment of a text at its position.</summary>
    public enum VAlignment
    {
        Top,
        Center,
        Bottom
    }
}
