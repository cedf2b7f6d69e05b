// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>What of a cursor is drawn in 3D views.</summary>
    [Flags]
    public enum CursorDrawingFlags
    {
        None = 0,
        Cursor = 1,
        Cursor3DVisible = 2,
        /// <summary>The cursor draws the tool's polygon.</summary>
        Polygon = 4,

    }
}
