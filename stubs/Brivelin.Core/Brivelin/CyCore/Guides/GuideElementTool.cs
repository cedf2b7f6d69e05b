// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts guides along an element.</summary>
    public class GuideElementTool : Brivelin.CyCore.Tools.Tool
    {
        public GuideElementTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
