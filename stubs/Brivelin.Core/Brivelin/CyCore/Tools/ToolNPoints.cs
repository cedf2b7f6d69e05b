// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that takes a given number of points for each object.</summary>
    public abstract class ToolNPoints : ToolPointsBase
    {
        protected ToolNPoints(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
            : base(doc, foil, undoText, cursor, exclusiveMode, numberOfPoints)
        {
        }

        /// <summary>The point is recorded when the tool takes it (in TransferPoint), so a tool sees its earlier points first.</summary>
        protected override void RecordPoint(Vector3 point)
        {
        }

        /// <summary>Records the point and counts it; Finished once the object has all its points.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            Points.Add(point);
            return base.TransferPoint(point);
        }
    }
}
