// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Cursors
{
    /// <summary>The standard cross-hair cursor.</summary>
    public class CursorStandard : Cursor
    {
        /// <summary>Whether the cross wire is drawn also where the tool has lines of its own.</summary>
        public bool DrawCrossWireAlways { get; set; } = true;
    }
}
