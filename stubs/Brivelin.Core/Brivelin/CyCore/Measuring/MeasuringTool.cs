// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Measuring
{
    /// <summary>Measures distances in a view.</summary>
    public class MeasuringTool : Brivelin.CyCore.Tools.Tool
    {
        public MeasuringTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
