// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Zooms the view to a rectangle.</summary>
    public class ToolRectZoom : Brivelin.CyCore.Tools.Tool
    {
        public ToolRectZoom(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
