// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Where the cursor snapped at the current point (snapping needs the view's object search; a view that finds nothing leaves it empty).</summary>
    public class SnapInfo : List<SnapData>
    {
        public bool SnappedOnObject
        {
            get { return Count > 0; }
        }
    }
}
