// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts a guide line (in 3D, a 3D guide) through two points; it goes on with the next guide.</summary>
    public class GuideLineTool : Brivelin.CyCore.Tools.Tool
    {
        public GuideLineTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>How far the guide reaches beyond its points.</summary>
        public GuideLineExtensionType ExtensionType { get; set; } = GuideLineExtensionType.Both;

        /// <summary>The kind of guide the two points make (a line, or a rectangle, circle or ellipse of the tools derived from this one).</summary>
        public GuideType Type { get; set; } = GuideType.Line;

        /// <summary>Whether the tool makes 3D guides (without a reference plane) instead of guides of the view.</summary>
        public bool In3D { get; set; }

        /// <summary>Two points make the guide: it goes into the foil with an undo entry and the tool starts over.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (Points.Count < 2)
                return Result.Continue;
            if (Points[0].GetDistanceTo(point) < Util.Epsilon)
            {
                // The same point twice makes no guide: it waits for a second point.
                Points.RemoveAt(1);
                return Result.Continue;
            }
            Document.Insert(In3D ? (BaseObject)new BGuide3D(Document, Points[0], point, null) : new BGuide(Document, false, Type, ExtensionType, GuideLineType.eFRAMEWORK, GuideProperties.Current, Points[0], point), Foil, Document.UndoMode.Standard);
            return Result.CompleteNew;
        }
    }
}
