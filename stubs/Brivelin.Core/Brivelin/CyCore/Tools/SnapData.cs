// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.Tools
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

        /// <summary>The point snapped to (world coordinates).</summary>
        public Brivelin.CyMath.Vector2 SnapPoint { get; set; }

        /// <summary>The line snapped to (view manager coordinates), for Type Line.</summary>
        public Line2 SnapLine { get; set; }
    }
}
