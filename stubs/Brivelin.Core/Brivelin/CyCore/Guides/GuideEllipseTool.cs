// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts a guide ellipse by two opposite corners of its bounding rectangle; it goes on with the next guide.</summary>
    public class GuideEllipseTool : GuideLineTool
    {
        public GuideEllipseTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
            Type = GuideType.Ellipse;
            ExtensionType = GuideLineExtensionType.None;
        }
    }
}
