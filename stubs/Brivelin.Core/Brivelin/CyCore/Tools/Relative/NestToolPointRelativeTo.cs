// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools.Relative
{
    /// <summary>
    /// A tool nested over another that takes a point relative to a surface: the surface under the
    /// cursor is asked from the tool that started it (OnSurfaceUnderCursor).
    /// </summary>
    public class NestToolPointRelativeTo : ToolOnePoint
    {
        public NestToolPointRelativeTo(Tool parentTool, Document doc, BFoil foil, string undoText, Cursor cursor, BaseProperties properties)
            : base(doc, foil, undoText, cursor)
        {
            ParentTool = parentTool;
            RelativeProperties = properties;
        }

        public Tool ParentTool { get; }

        public BaseProperties RelativeProperties { get; }

        public event SurfaceUnderCursorEventHandler OnSurfaceUnderCursor;

        public event EventHandler OnBasePropertiesChanged;
    }
}
