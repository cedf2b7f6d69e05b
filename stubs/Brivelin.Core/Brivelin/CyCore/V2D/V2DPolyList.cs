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

        /// <summary>The box around every contour of the polygons; null where they have no points.</summary>
        public override V2DBoundingBox GetBoundingBox()
        {
            BBox2 box = new BBox2();
            foreach (Poly2Ex poly in PolyList)
                foreach (Poly2 contour in poly.Contours)
                    box.Add(contour.GetBBox());
            return box.IsEmpty ? null : new V2DBoundingBox(box.min.x, box.min.y, box.max.x, box.max.y);
        }

        /// <summary>Moves the polygons' points by the matrix.</summary>
        public override void Transform(Brivelin.CyMath.Matrix4 matrix)
        {
            foreach (Poly2Ex poly in PolyList)
                foreach (Poly2 contour in poly.Contours)
                    foreach (Brivelin.CyMath.Vector2 p in contour.Points)
                        p.CopyValuesFrom(new Brivelin.CyMath.Vector2(matrix.MultPoint(new Brivelin.CyMath.Vector3(p))));
        }
    }
}
