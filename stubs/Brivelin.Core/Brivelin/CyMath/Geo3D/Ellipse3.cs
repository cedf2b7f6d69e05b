// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>An ellipse in space: centre, radii, the normal of its plane and the rotation of its x axis (radians).</summary>
    [Serializable]
    public class Ellipse3
    {
        public Ellipse3(Vector3 center, double radiusX, double radiusY, Vector3 normal) : this(center, radiusX, radiusY, normal, 0.0)
        {
        }

        public Ellipse3(Vector3 center, double radiusX, double radiusY, Vector3 normal, double rotation)
        {
            Center = center;
            RadiusX = radiusX;
            RadiusY = radiusY;
            Normal = normal;
            Rotation = rotation;
        }

        public Vector3 Center { get; set; }
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
        public Vector3 Normal { get; set; }
        public double Rotation { get; set; }
    }
}
