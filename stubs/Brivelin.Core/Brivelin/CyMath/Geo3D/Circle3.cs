// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>A circle in a plane (given by its normal), discretized as a closed polygon.</summary>
    [Serializable]
    public class Circle3 : ICloneable
    {
        private const int Segments = 36;

        public Circle3(Vector3 center, double radius, Vector3 normal)
        {
            Center = new Vector3(center);
            Radius = radius;
            Normal = normal == null || normal.IsZero ? new Vector3(0, 0, 1) : new Vector3(normal);
        }

        public Vector3 Center { get; private set; }

        public double Radius { get; private set; }

        public Vector3 Normal { get; private set; }

        public object Clone()
        {
            return new Circle3(Center, Radius, Normal);
        }

        public void CopyValuesFrom(Circle3 source)
        {
            Center = new Vector3(source.Center);
            Radius = source.Radius;
            Normal = new Vector3(source.Normal);
        }

        public void Translate(Vector3 v)
        {
            Center = new Vector3(Center.x + v.x, Center.y + v.y, Center.z + v.z);
        }

        /// <summary>The circle as a closed polygon of 36 points (mirrored in x for a normal of -z).</summary>
        public Poly3 Discretize()
        {
            Poly3 poly = new Poly3();
            double sign = Normal.z < 0 ? -1.0 : 1.0;
            for (int i = 0; i < Segments; i++)
            {
                double angle = 2 * Math.PI * i / Segments;
                poly.Points.Add(new Vector3(Center.x + sign * Radius * Math.Cos(angle), Center.y + Radius * Math.Sin(angle), Center.z));
            }
            poly.Closed = true;
            return poly;
        }
    }
}
