// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools.POV
{
    /// <summary>Places a point of view: the eye point and the target point; the viewpoint goes into the foil.</summary>
    public class ToolPOV : Tool
    {
        public ToolPOV(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        protected override Result TransferPoint(Vector3 point)
        {
            if (Points.Count < 2)
            {
                return Result.Continue;
            }
            var viewPoint = new BViewPoint(Document, Points[0], point, false) { Name = UndoText };
            Document.Insert(viewPoint, Foil, Document.UndoMode.Standard);
            // Its one step is done: the tool ends (a finished tool stays otherwise).
            document.ToolStack.Pop(Result.Finished);
            return Result.Finished;
        }
    }
}
