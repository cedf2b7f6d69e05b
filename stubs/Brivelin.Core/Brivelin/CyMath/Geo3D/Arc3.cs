// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>An elliptic arc in space: centre, radii, start and end point (counter-clockwise about the normal).</summary>
    [Serializable]
    public class Arc3
    {
        public Arc3(Vector3 center, double radiusX, double radiusY, Vector3 startPoint, Vector3 endPoint, Vector3 normal)
        {
            Center = center;
            RadiusX = radiusX;
            RadiusY = radiusY;
            StartPoint = startPoint;
            EndPoint = endPoint;
            Normal = normal;
        }

        public Vector3 Center { get; set; }
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
        public Vector3 StartPoint { get; set; }
        public Vector3 EndPoint { get; set; }
        public Vector3 Normal { get; set; }
    }
}
