// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>Terrain geometry helpers.</summary>
    public static class TerrainMath
    {
        /// <summary>The Catmull-Rom spline through p2 and p3 (p1 and p4 its neighbours) at t in [0, 1] from p2.</summary>
        public static Vector3 CatmullRoomInterpolate(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, double t)
        {
            double t2 = t * t, t3 = t2 * t;
            return new Vector3(
                0.5 * (2 * p2.x + (-p1.x + p3.x) * t + (2 * p1.x - 5 * p2.x + 4 * p3.x - p4.x) * t2 + (-p1.x + 3 * p2.x - 3 * p3.x + p4.x) * t3),
                0.5 * (2 * p2.y + (-p1.y + p3.y) * t + (2 * p1.y - 5 * p2.y + 4 * p3.y - p4.y) * t2 + (-p1.y + 3 * p2.y - 3 * p3.y + p4.y) * t3),
                0.5 * (2 * p2.z + (-p1.z + p3.z) * t + (2 * p1.z - 5 * p2.z + 4 * p3.z - p4.z) * t2 + (-p1.z + 3 * p2.z - 3 * p3.z + p4.z) * t3));
        }
    }
}
