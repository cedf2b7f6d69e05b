// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts a guide rectangle.</summary>
    public class GuideRectTool : Brivelin.CyCore.Tools.Tool
    {
        public GuideRectTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
