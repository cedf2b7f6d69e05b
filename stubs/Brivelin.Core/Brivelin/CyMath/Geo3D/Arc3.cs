// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>An elliptic arc in space: centre, radii, start and end point (counter-clockwise about the normal).</summary>
    [Serializable]
    public class Arc3 : ICloneable
    {
        public object Clone()
        {
            return new Arc3(new Vector3(Center), RadiusX, RadiusY, new Vector3(StartPoint), new Vector3(EndPoint), Normal == null ? null : new Vector3(Normal));
        }

        public void CopyValuesFrom(Arc3 source)
        {
            Center = new Vector3(source.Center);
            RadiusX = source.RadiusX;
            RadiusY = source.RadiusY;
            StartPoint = new Vector3(source.StartPoint);
            EndPoint = new Vector3(source.EndPoint);
            Normal = source.Normal == null ? null : new Vector3(source.Normal);
        }

        public void Translate(Vector3 v)
        {
            Center = new Vector3(Center.x + v.x, Center.y + v.y, Center.z + v.z);
            StartPoint = new Vector3(StartPoint.x + v.x, StartPoint.y + v.y, StartPoint.z + v.z);
            EndPoint = new Vector3(EndPoint.x + v.x, EndPoint.y + v.y, EndPoint.z + v.z);
        }

        /// <summary>Points along the arc in 36 segments.</summary>
        public Poly3 Discretize(bool reversed)
        {
            return Discretize(reversed, 36);
        }

        public Arc3(Vector3 center, double radiusX, double radiusY, Vector3 startPoint, Vector3 endPoint, Vector3 normal)
        {
            Center = center;
            RadiusX = radiusX;
            RadiusY = radiusY;
            StartPoint = startPoint;
            EndPoint = endPoint;
            Normal = normal;
        }

        /// <summary>
        /// Points along the arc from start to end (segments of them), in the plane normal to z
        /// (the plane the 2D views draw in); reversed runs from the end to the start.
        /// </summary>
        public Poly3 Discretize(bool reversed, int segments)
        {
            if (segments < 1)
                segments = 1;
            double start = Math.Atan2((StartPoint.y - Center.y) / RadiusY, (StartPoint.x - Center.x) / RadiusX);
            double end = Math.Atan2((EndPoint.y - Center.y) / RadiusY, (EndPoint.x - Center.x) / RadiusX);
            if (end <= start)
                end += 2.0 * Math.PI;
            Poly3 poly = new Poly3();
            for (int i = 0; i <= segments; i++)
            {
                double angle = start + (end - start) * i / segments;
                poly.Points.Add(new Vector3(Center.x + RadiusX * Math.Cos(angle), Center.y + RadiusY * Math.Sin(angle), Center.z));
            }
            if (reversed)
                poly.Points.Reverse();
            return poly;
        }

        public Vector3 Center { get; set; }
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
        public Vector3 StartPoint { get; set; }
        public Vector3 EndPoint { get; set; }
        public Vector3 Normal { get; set; }
    }
}
