// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The computed outline of a part of a window construction.</summary>
    [Serializable]
    public class ElementShape
    {
        public ElementShape()
        {
        }

        public ElementShape(Poly2 contour)
        {
            Contour = contour;
        }

        public Poly2 Contour { get; private set; } = new Poly2();

        /// <summary>The box around the outline.</summary>
        public BBox2 GetBBox()
        {
            return Contour.GetBBox();
        }

        public bool IsEmpty
        {
            get { return Contour.Count < 3; }
        }

        public void SetRectangle(double x1, double y1, double x2, double y2)
        {
            Contour = new Poly2();
            Contour.AddPoint(x1, y1);
            Contour.AddPoint(x2, y1);
            Contour.AddPoint(x2, y2);
            Contour.AddPoint(x1, y2);
        }

        /// <summary>The outline in the XY plane of the model.</summary>
        public static Poly3 ToPoly3(Poly2 contour)
        {
            var poly = new Poly3();
            foreach (var point in contour.Points)
                poly.AddPoint(new Brivelin.CyMath.Vector3(point.X, point.Y, 0.0));
            return poly;
        }

        public void CopyValuesFrom(ElementShape source)
        {
            Contour = new Poly2(source.Contour);
        }
    }
}
