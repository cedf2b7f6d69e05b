// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Inserts a point into an object's outline.</summary>
    public class ToolReshapePointInsertion : Brivelin.CyCore.Tools.Tool
    {
        public ToolReshapePointInsertion(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
