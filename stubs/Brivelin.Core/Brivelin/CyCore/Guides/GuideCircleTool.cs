// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Guides
{
    /// <summary>Inserts a guide circle by its centre and a point on it; it goes on with the next guide.</summary>
    public class GuideCircleTool : Brivelin.CyCore.Tools.Tool
    {
        public GuideCircleTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>The centre and a point on the circle make the guide: it goes into the foil with an undo entry and the tool starts over.</summary>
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
            Document.Insert(new BGuide(Document, false, GuideType.Circle, GuideLineExtensionType.None, GuideLineType.eFRAMEWORK, GuideProperties.Current, Points[0], point), Foil, Document.UndoMode.Standard);
            return Result.CompleteNew;
        }
    }
}
