// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts a guide circle by its centre and a point on it; it goes on with the next guide.</summary>
    public class GuideCircleTool : GuideLineTool
    {
        public GuideCircleTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
            Type = GuideType.Circle;
            ExtensionType = GuideLineExtensionType.None;
        }
    }
}
