// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Deletes a point of an object's outline.</summary>
    public class ToolReshapePointDeletion : Brivelin.CyCore.Tools.Tool
    {
        public ToolReshapePointDeletion(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
