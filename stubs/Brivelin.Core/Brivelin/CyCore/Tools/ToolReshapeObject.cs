// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Moves a point of an object's outline.</summary>
    public class ToolReshapeObject : Brivelin.CyCore.Tools.Tool
    {
        public ToolReshapeObject(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
