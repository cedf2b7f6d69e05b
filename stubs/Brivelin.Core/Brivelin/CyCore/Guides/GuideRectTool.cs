// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts a guide rectangle by two opposite corners; it goes on with the next guide.</summary>
    public class GuideRectTool : Brivelin.CyCore.Tools.Tool
    {
        public GuideRectTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>Two corners make the guide: it goes into the foil with an undo entry and the tool starts over.</summary>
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
            Document.Insert(new BGuide(Document, false, GuideType.Rectangle, GuideLineExtensionType.None, GuideLineType.eFRAMEWORK, GuideProperties.Current, Points[0], point), Foil, Document.UndoMode.Standard);
            return Result.CompleteNew;
        }
    }
}
