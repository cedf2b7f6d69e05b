// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore
{
    /// <summary>The 2D geometry an object shows in a plan view, with the frame and handles it is dragged by.</summary>
    public abstract class Geom2D
    {
        /// <summary>The area (in view-manager coordinates) the geometry covers when drawn.</summary>
        public abstract BBox2 GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap);

        /// <summary>Whether the point hits the frame; hitHandle is the handle hit (negative for the frame's body).</summary>
        public abstract bool FrameHitTest(ViewMap2D viewMap, Point point, ref int hitHandle);
    }
}
