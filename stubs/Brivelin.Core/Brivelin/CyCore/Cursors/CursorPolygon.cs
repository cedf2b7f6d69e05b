// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor of a tool that draws a polygon: it shows the outline from the points taken.</summary>
    public class CursorPolygon : CursorStandard
    {
        public CursorPolygon(Tool tool) : this(tool, false)
        {
        }

        public CursorPolygon(Tool tool, bool show3D) : base(tool, CursorType.Standard)
        {
            Show3D = show3D;
        }

        public bool Show3D { get; set; }
    }
}
