// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>Joins walls where they meet.</summary>
    public static class WallIntersector
    {

    public static dynamic AddOneWall(params object[] args)
    {
        return null;
    }

    public static dynamic GetIntersectionLocationW1W2(params object[] args)
    {
        return null;
    }

    public static dynamic RemoveOneWallEx(params object[] args)
    {
        return null;
    }
    }
}
