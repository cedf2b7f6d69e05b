// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that takes a given number of points for each object.</summary>
    public abstract class ToolNPoints : ToolPointsBase
    {
        protected ToolNPoints(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
            : base(doc, foil, undoText, cursor, exclusiveMode, numberOfPoints)
        {
        }
    }
}
