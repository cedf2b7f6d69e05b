// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A polygon (with holes) of a 2D view: its outline and its fill.</summary>
    [System.Serializable]
    public class V2DPolygon : V2DObject
    {
        public V2DPolygon(Poly2Ex poly, FillProperties fillProps, LineProperties lineProps)
        {
            Poly = poly;
            FillProps = fillProps as Hatchures.HatchFillProperties ?? (fillProps == null ? null : new Hatchures.HatchFillProperties(fillProps));
            LineProps = lineProps;
        }

        /// <summary>A polygon of one contour.</summary>
        public V2DPolygon(Poly2 poly, FillProperties fillProps, LineProperties lineProps, V2DObjectBehaviorFlags flags)
            : this(new Poly2Ex(), fillProps, lineProps)
        {
            Poly.Contours.Add(poly);
            Flags = flags;
        }

        public V2DObjectBehaviorFlags Flags { get; private set; }

        public override V2DBoundingBox GetBoundingBox()
        {
            BBox2 box = new BBox2();
            foreach (Poly2 contour in Poly.Contours)
                box.Add(contour.GetBBox());
            return box.IsEmpty ? null : new V2DBoundingBox(box.min.x, box.min.y, box.max.x, box.max.y);
        }

        public override V2DObject Clone()
        {
            V2DPolygon clone = (V2DPolygon)base.Clone();
            clone.Poly = new Poly2Ex();
            foreach (Poly2 contour in Poly.Contours)
                clone.Poly.AddContour(new Poly2(contour));
            return clone;
        }

        public override void Transform(Matrix4 matrix)
        {
            foreach (Poly2 contour in Poly.Contours)
                foreach (Vector2 p in contour.Points)
                    p.CopyValuesFrom(new Vector2(matrix.MultPoint(new Vector3(p))));
        }

        public V2DPolygon(Poly2Ex poly)
            : this(poly, new FillProperties(), new LineProperties())
        {
        }

        public Poly2Ex Poly { get; set; }

    }
}
