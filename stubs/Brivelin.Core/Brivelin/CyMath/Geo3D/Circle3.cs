// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>A circle in space: centre, radius and the normal of its plane.</summary>
    [Serializable]
    public class Circle3
    {
        public Circle3(Vector3 center, double radius, Vector3 normal)
        {
            Center = center;
            Radius = radius;
            Normal = normal;
        }

        public Vector3 Center { get; set; }
        public double Radius { get; set; }
        public Vector3 Normal { get; set; }
    }
}
