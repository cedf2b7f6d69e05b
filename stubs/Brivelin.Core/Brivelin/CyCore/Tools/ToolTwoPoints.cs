// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using System;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that takes a start and an end point.</summary>
    public abstract class ToolTwoPoints : Tool
    {
        protected Vector3 startPoint;

        protected ToolTwoPoints(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        /// <summary>The first point of the object being drawn.</summary>
        public new Vector3 StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        /// <summary>Records the point (the first as start point) and counts it; a point after a complete pair starts the next.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            RestartAfterCompleteSet(2);
            if (count == 0)
                startPoint = point;
            currentPoint = point;
            count++;
            return count >= 2 ? Result.Finished : Result.Continue;
        }
    }
}
