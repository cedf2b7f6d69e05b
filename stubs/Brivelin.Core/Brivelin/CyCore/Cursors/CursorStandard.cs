// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>A tool's cursor of a standard shape.</summary>
    public class CursorStandard
    {
        public enum CursorType
        {
            Cross,
            Move
        }

        public CursorStandard(Tool tool, CursorType type)
        {
            Tool = tool;
            Type = type;
        }

        public Tool Tool { get; private set; }

        public CursorType Type { get; private set; }
    }
}
