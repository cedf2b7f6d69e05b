// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>Where the cursor snapped at the current point (snapping needs the view's object search; a view that finds nothing leaves it empty).</summary>
    public class SnapInfo : List<SnapData>
    {
        public bool SnappedOnObject
        {
            get { return Count > 0; }
        }

        /// <summary>The view map the point was snapped in.</summary>
        public IViewMap ViewMap { get; set; }

        /// <summary>The point in the view manager's plane coordinates.</summary>
        public Brivelin.CyMath.Vector2 Point2D { get; set; }
    }
}
