// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>A list of polygons with holes.</summary>
    [Serializable]
    public class Poly2ExList : List<Poly2Ex>
    {

    public virtual dynamic ConvexHull(params object[] args)
    {
        return null;
    }
    }
}
