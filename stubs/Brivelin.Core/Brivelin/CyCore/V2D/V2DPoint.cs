// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A marked point of a 2D view.</summary>
    [System.Serializable]
    public class V2DPoint : V2DObject
    {
        public V2DPoint(Vector2 point, MarkerProperties markerProps)
        {
            Point = point;
            MarkerProps = markerProps;
        }

        public Vector2 Point { get; private set; }

        public MarkerProperties MarkerProps { get; private set; }

        /// <summary>The box of the point (no extent).</summary>
        public override V2DBoundingBox GetBoundingBox()
        {
            return new V2DBoundingBox(Point.x, Point.y, Point.x, Point.y);
        }

        /// <summary>Moves the point by the matrix.</summary>
        public override void Transform(Matrix4 matrix)
        {
            Point = new Vector2(matrix.MultPoint(new Vector3(Point)));
        }
    }
}
