// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts a guide rectangle by two opposite corners; it goes on with the next guide.</summary>
    public class GuideRectTool : GuideLineTool
    {
        public GuideRectTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
            Type = GuideType.Rectangle;
            ExtensionType = GuideLineExtensionType.None;
        }
    }
}
