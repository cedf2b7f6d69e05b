// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>Joins walls where they meet.</summary>
    public static class WallIntersector
    {
    }
}
