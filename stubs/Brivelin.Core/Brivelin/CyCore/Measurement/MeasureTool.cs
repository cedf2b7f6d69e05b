// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>Inserts a dimension line.</summary>
    public class MeasureTool : Brivelin.CyCore.Tools.Tool
    {
        public MeasureTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
