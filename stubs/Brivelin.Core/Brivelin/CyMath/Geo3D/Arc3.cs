// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>An elliptic arc from a start to an end point, counter-clockwise about the normal.</summary>
    [Serializable]
    public class Arc3 : ICloneable
    {
        private const int Segments = 36;

        public Arc3(Vector3 center, double radiusX, double radiusY, Vector3 startPoint, Vector3 endPoint, Vector3 normal)
        {
            Center = new Vector3(center);
            RadiusX = radiusX;
            RadiusY = radiusY;
            StartPoint = new Vector3(startPoint);
            EndPoint = new Vector3(endPoint);
            Normal = normal == null || normal.IsZero ? new Vector3(0, 0, 1) : new Vector3(normal);
        }

        public Vector3 Center { get; private set; }

        public double RadiusX { get; private set; }

        public double RadiusY { get; private set; }

        public Vector3 StartPoint { get; private set; }

        public Vector3 EndPoint { get; private set; }

        public Vector3 Normal { get; private set; }

        public object Clone()
        {
            return new Arc3(Center, RadiusX, RadiusY, StartPoint, EndPoint, Normal);
        }

        public void CopyValuesFrom(Arc3 source)
        {
            Center = new Vector3(source.Center);
            RadiusX = source.RadiusX;
            RadiusY = source.RadiusY;
            StartPoint = new Vector3(source.StartPoint);
            EndPoint = new Vector3(source.EndPoint);
            Normal = new Vector3(source.Normal);
        }

        public void Translate(Vector3 v)
        {
            Center = new Vector3(Center.x + v.x, Center.y + v.y, Center.z + v.z);
            StartPoint = new Vector3(StartPoint.x + v.x, StartPoint.y + v.y, StartPoint.z + v.z);
            EndPoint = new Vector3(EndPoint.x + v.x, EndPoint.y + v.y, EndPoint.z + v.z);
        }

        /// <summary>The arc as a polygon from the start to the end point (closed when asked).</summary>
        public Poly3 Discretize(bool closed)
        {
            double sign = Normal.z < 0 ? -1.0 : 1.0;
            double start = Math.Atan2(StartPoint.y - Center.y, sign * (StartPoint.x - Center.x));
            double end = Math.Atan2(EndPoint.y - Center.y, sign * (EndPoint.x - Center.x));
            if (end <= start)
                end += 2 * Math.PI;
            Poly3 poly = new Poly3();
            for (int i = 0; i <= Segments; i++)
            {
                double angle = start + (end - start) * i / Segments;
                poly.Points.Add(new Vector3(Center.x + sign * RadiusX * Math.Cos(angle), Center.y + RadiusY * Math.Sin(angle), Center.z));
            }
            poly.Closed = closed;
            return poly;
        }
    }
}
