// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that takes a fixed number of points for each object (circles, arcs, ellipses, rectangles).</summary>
    public abstract class ToolPointsBase : Tool
    {
        protected ToolPointsBase(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            NumberOfPoints = numberOfPoints;
        }

        public int NumberOfPoints { get; }

        /// <summary>Counts the point; Finished once the object has all its points. A point after a complete set starts
        /// the next object: the count and the points restart with it.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            RestartAfterCompleteSet(NumberOfPoints);
            count++;
            return count >= NumberOfPoints ? Result.Finished : Result.Continue;
        }

        /// <summary>Sets the tool's standard cursor.</summary>
        protected void CreateDefaultCursor()
        {
            CreateDefaultCursor(false);
        }

    }
}
