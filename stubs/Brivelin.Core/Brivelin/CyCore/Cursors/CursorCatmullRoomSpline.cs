// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor of a Catmull-Rom spline drawn through the points (drawing it is the views').</summary>
    public class CursorCatmullRoomSpline : Cursor
    {
        public CursorCatmullRoomSpline(Tool tool) : base(tool)
        {
        }
    }
}
