// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor of a path drawn as a spline through the points: the band of its width along the points (drawing it is the views').</summary>
    public class CursorPathSpline : Cursor
    {
        public CursorPathSpline(Tool tool, double pathWidth) : base(tool)
        {
            PathWidth = pathWidth;
        }

        public double PathWidth { get; set; }
    }
}
