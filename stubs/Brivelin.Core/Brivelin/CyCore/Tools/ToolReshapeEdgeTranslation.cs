// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Moves an edge of an object's outline.</summary>
    public class ToolReshapeEdgeTranslation : Brivelin.CyCore.Tools.Tool
    {
        public ToolReshapeEdgeTranslation(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
