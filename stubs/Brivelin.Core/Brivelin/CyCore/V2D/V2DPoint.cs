// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A marked point of a 2D view.</summary>
    public class V2DPoint : V2DObject
    {
        public V2DPoint(Vector2 point, MarkerProperties markerProps)
        {
            Point = point;
            MarkerProps = markerProps;
        }

        public Vector2 Point { get; private set; }

        public MarkerProperties MarkerProps { get; private set; }
    }
}
