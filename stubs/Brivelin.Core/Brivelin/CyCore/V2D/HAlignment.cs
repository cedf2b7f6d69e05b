// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.V2D
{
    /// <summary>Horizontal alignment of a text at its position.</summary>
    public enum HAlignment
    {
        Left,
        Center,
        Right
    }
}
