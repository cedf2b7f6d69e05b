// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that takes two points (start and current point) and then finishes.</summary>
    public abstract class ToolTwoPoints : Tool
    {
        /// <summary>Whether the points are put onto the working plane.</summary>
        protected bool restrictToWorkingPlane = true;

        /// <summary>The tool's cursor.</summary>
        protected CursorStandard cursor;

        protected ToolTwoPoints(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        /// <summary>The last point taken.</summary>
        public Vector3 CurrentPoint
        {
            get { return Points.Count > 0 ? Points[Points.Count - 1] : null; }
        }

        /// <summary>Continues after the first point, finishes with the second.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            return Points.Count >= 2 ? Result.Finish : Result.Continue;
        }
    }
}
