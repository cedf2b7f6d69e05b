// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Rotates the selected objects.</summary>
    public class ToolRotate : Brivelin.CyCore.Tools.Tool
    {
        public ToolRotate(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
