// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>Where a point snapped to: the view map, the point in view coordinates and the point found.</summary>
    public class SnapInfo
    {
        public IViewMap ViewMap { get; set; }

        public Vector2 Point2D { get; set; }

        public Vector3 SnapPoint { get; set; }
    }
}
