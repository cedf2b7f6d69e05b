// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore
{
    /// <summary>One place the cursor snapped to.</summary>
    public class SnapData
    {
        public enum SnapType
        {
            Point,
            Vertex = Point,
            Endpoint = Point,
            Line,
            Edge = Line,
        }

        public SnapType Type { get; set; }

        /// <summary>The 3D scene node snapped to (null where the snap was not on a 3D object).</summary>
        public Brivelin.CyVisu.Public.ISceneNode SnapObject3D { get; set; }

        /// <summary>The triangle of SnapObject3D snapped to; -1 where none.</summary>
        public int SnapObject3DTriangleID { get; set; } = -1;

        /// <summary>The plane snapped to, or null.</summary>
        public Brivelin.CyMath.PlanePN SnapPlane { get; set; }

        /// <summary>The snapped point in world coordinates.</summary>
        public Brivelin.CyMath.Vector3 SnapPointWC { get; set; }

        /// <summary>The point snapped to (world coordinates).</summary>
        public Brivelin.CyMath.Vector2 SnapPoint { get; set; }

        /// <summary>The line snapped to (view manager coordinates), for Type Line.</summary>
        public Line2 SnapLine { get; set; }
    }
}
