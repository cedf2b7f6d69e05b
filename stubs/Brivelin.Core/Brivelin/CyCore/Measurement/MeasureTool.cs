// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>
    /// Inserts dimensions: once it has the points of one (a length two, an angle three, a height one; a chain as many as the
    /// user clicks, until a double click ends it), the dimension goes into the foil with an undo entry and the tool starts over.
    /// </summary>
    public class MeasureTool : Brivelin.CyCore.Tools.Tool
    {
        public MeasureTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>What the dimensions measure.</summary>
        public BMeasure.MeasureKind Kind { get; set; }

        /// <summary>The points of one dimension; 0: a chain, ended by the user.</summary>
        public int PointCount { get; set; } = 2;

        protected override Result TransferPoint(Vector3 point)
        {
            if (Points.Count >= 2 && Points[Points.Count - 2].GetDistanceTo(point) < Util.Epsilon)
            {
                // The same point twice measures nothing: the tool waits for another.
                Points.RemoveAt(Points.Count - 1);
                return Result.Continue;
            }
            if (PointCount == 0 || Points.Count < PointCount)
                return Result.Continue;
            Insert();
            return Result.CompleteNew;
        }

        /// <summary>Ends a chain's input: a chain of two points or more is inserted, and the tool starts over.</summary>
        public override Result Finish(bool aborted)
        {
            if (aborted || PointCount != 0)
                return base.Finish(aborted);
            if (Points.Count >= 2)
                Insert();
            return Result.CompleteNew;
        }

        private void Insert()
        {
            var measure = new BMeasure(Document) { Kind = Kind };
            measure.Points.AddRange(Points.ConvertAll(p => new Vector3(p)));
            Document.Insert(measure, Foil, Document.UndoMode.Standard);
        }
    }
}
