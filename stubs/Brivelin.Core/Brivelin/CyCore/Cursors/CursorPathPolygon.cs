// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor of a path drawn point by point: the band of its width along the points (drawing it is the views').</summary>
    public class CursorPathPolygon : Cursor
    {
        public CursorPathPolygon(Tool tool, double pathWidth) : base(tool)
        {
            PathWidth = pathWidth;
        }

        public double PathWidth { get; set; }
    }
}
