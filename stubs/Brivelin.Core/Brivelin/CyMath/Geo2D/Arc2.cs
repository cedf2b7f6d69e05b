// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>An elliptic arc in the plane: centre, radii, start and end point (counter-clockwise).</summary>
    [Serializable]
    public class Arc2
    {
        public Arc2(Vector2 center, double radiusX, double radiusY, Vector2 startPoint, Vector2 endPoint)
        {
            Center = center;
            RadiusX = radiusX;
            RadiusY = radiusY;
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Vector2 Center { get; set; }
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
        public Vector2 StartPoint { get; set; }
        public Vector2 EndPoint { get; set; }

        /// <summary>Points along the arc from start to end in 36 segments; reversed runs from the end to the start.</summary>
        public Poly2 Discretize(bool reversed)
        {
            const int segments = 36;
            double start = Math.Atan2((StartPoint.y - Center.y) / RadiusY, (StartPoint.x - Center.x) / RadiusX);
            double end = Math.Atan2((EndPoint.y - Center.y) / RadiusY, (EndPoint.x - Center.x) / RadiusX);
            if (end <= start)
                end += 2.0 * Math.PI;
            Poly2 poly = new Poly2();
            for (int i = 0; i <= segments; i++)
            {
                double angle = start + (end - start) * i / segments;
                poly.AddPoint(Center.x + RadiusX * Math.Cos(angle), Center.y + RadiusY * Math.Sin(angle));
            }
            if (reversed)
                poly.Points.Reverse();
            return poly;
        }
    }
}
