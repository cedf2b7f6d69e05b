// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor of a tool that draws a rectangle: it shows the outline from the points taken.</summary>
    public class CursorRectangle : CursorStandard
    {
        public CursorRectangle(Tool tool) : this(tool, false)
        {
        }

        public CursorRectangle(Tool tool, bool show3D) : base(tool, CursorType.Standard)
        {
            Show3D = show3D;
        }

        public bool Show3D { get; set; }

        /// <summary>Restricts the rectangle's outline before it is drawn (the base leaves it as it is).</summary>
        protected virtual void RestrictPoly(Poly3 poly, Tool theTool)
        {
        }
    }
}
