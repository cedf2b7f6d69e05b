// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Places a symbol.</summary>
    public class ToolPlaceSymbol : Brivelin.CyCore.Tools.Tool
    {
        public ToolPlaceSymbol(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
