// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that takes the points of a rectangle (NumberOfPoints of them).</summary>
    public abstract class ToolRectangle : Tool
    {
        protected ToolRectangle(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints, RectType rectType)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            NumberOfPoints = numberOfPoints;
            RectType = rectType;
        }

        public int NumberOfPoints { get; private set; }

        public RectType RectType { get; private set; }

        /// <summary>The points taken so far.</summary>
        public int Count
        {
            get { return Points.Count; }
        }

        /// <summary>The point taken last.</summary>
        public Vector3 CurrentPoint
        {
            get { return Points.Count > 0 ? Points[Points.Count - 1] : null; }
        }

        /// <summary>Takes a point (also one handed in by a derived tool itself); LastPoint once all are in.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (Points.Count == 0 || !ReferenceEquals(Points[Points.Count - 1], point))
            {
                Points.Add(point);
            }
            return Points.Count >= NumberOfPoints ? Result.LastPoint : Result.Continue;
        }
    }
}
