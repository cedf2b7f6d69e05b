// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Lets the user pick an element's contour for the tool below it: a click picks the nearest object under the point
    /// that has an outline in plan (<see cref="ViewMap2D.GetPlanOutline"/>) and hands a copy of that outline down
    /// (FINISHED_CONTINUE); a click beside every such object picks nothing and the chooser waits.
    /// </summary>
    public class ToolChooseContour : Tool
    {
        public ToolChooseContour(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.WORKING_PLANE)
        {
        }

        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            ViewMap2D viewMap = CurrentViewMap as ViewMap2D;
            if (viewMap == null)
            {
                return Result.Continue;
            }
            foreach (IBaseObject hit in viewMap.ObjectsUnderCursor(point, null))
            {
                Brivelin.CyMath.Geo2D.Poly2 outline = ViewMap2D.GetPlanOutline(hit);
                if (outline != null)
                {
                    resultingObject = new Brivelin.CyMath.Geo2D.Poly2(outline);
                    return Result.FINISHED_CONTINUE;
                }
            }
            return Result.Continue;
        }
    }
}
