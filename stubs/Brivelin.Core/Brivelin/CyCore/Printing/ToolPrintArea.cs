// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Printing
{
    /// <summary>Takes the area of a view to print.</summary>
    public class ToolPrintArea : Brivelin.CyCore.Tools.Tool
    {
        public ToolPrintArea(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
