// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// A tool that needs one point. The user may switch the point the cursor is held at between
    /// the tool's offsets (Tool.ToggleOffsets); the current one is added to the point taken.
    /// </summary>
    public abstract class ToolOnePoint : Tool
    {
        protected ToolOnePoint(Document doc, BFoil foil, string undoText, Cursor cursor)
            : base(doc, foil, undoText, cursor)
        {
        }

        protected ToolOnePoint(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        protected ToolOnePoint(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        protected override Result TransferPoint(Vector3 point)
        {
            return Result.Finished;
        }
    }
}
