// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor of a tool that draws a circle: it shows the outline from the points taken.</summary>
    public class CursorCircle : CursorStandard
    {
        public CursorCircle(Tool tool) : this(tool, false)
        {
        }

        public CursorCircle(Tool tool, bool show3D) : base(tool, CursorType.Standard)
        {
            Show3D = show3D;
        }

        public bool Show3D { get; set; }
    }
}
