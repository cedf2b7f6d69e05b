// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Tools;
using System;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The standard cursor of a tool (cross hair, point ...).</summary>
    public class CursorStandard : Cursor
    {
        public enum CursorType
        {
            Standard,
            Simple = Standard,
            Crosshair,
            CrossHair = Crosshair,
            Point,
            Move,
            /// <summary>The cursor's own 3D lines.</summary>
            LINES,
            /// <summary>The edges of the object the cursor carries.</summary>
            EDGES,
            Cross,
            Mirror,
            Solid,
            SpecialObject,
            TwoDim,
            disable,
            standard,
            NotAvailable,
            ConstructionalCursor,
            ArchitecturalCursor,
            SINGLE_LINES,
            GLYPH_POINT_WITH_PLUS,
            Line = LINES,
            Object = EDGES,
            /// <summary>013's names: the cursor's symbol, and the cursor the tool draws itself.</summary>
            Icon = GLYPH_POINT_WITH_PLUS,
            Manual = SpecialObject,

        }

        public CursorStandard(Tool tool, CursorType type) : base(tool)
        {
            TypeOfCursor = type;
        }

        public CursorType Type { get { return TypeOfCursor; } }

        public CursorType TypeOfCursor { get; set; }

        /// <summary>Whether the cross wire is drawn also where the tool has lines of its own.</summary>
        public bool DrawCrossWireAlways { get; set; } = true;

    }
}
