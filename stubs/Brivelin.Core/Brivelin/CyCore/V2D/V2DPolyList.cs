// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
    /// <summary>Several polygons of one style in a 2D view.</summary>
    public class V2DPolyList : V2DObject
    {
        public V2DPolyList(IEnumerable<Poly2Ex> polyList, FillProperties fillProps, LineProperties lineProps)
        {
            PolyList = new List<Poly2Ex>(polyList);
            FillProps = fillProps as Hatchures.HatchFillProperties ?? (fillProps == null ? null : new Hatchures.HatchFillProperties(fillProps));
            LineProps = lineProps;
        }

        public List<Poly2Ex> PolyList { get; private set; }

    }
}
