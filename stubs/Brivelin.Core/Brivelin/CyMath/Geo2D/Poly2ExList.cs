// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>A list of polygons with holes.</summary>
    [Serializable]
    public class Poly2ExList : List<Poly2Ex>
    {

    /// <summary>The convex hull of all points of all contours, counter-clockwise.</summary>
    public virtual Poly2 ConvexHull()
    {
        List<Vector2> points = new List<Vector2>();
        foreach (Poly2Ex poly in this)
            foreach (Poly2 contour in poly.Contours)
                points.AddRange(contour.Points);
        return Collections.Poly2List.ConvexHullOf(points);
    }
    }
}
