// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Lets the user choose a plane for the tool below it. Faces under the cursor need the views' object
    /// geometry, which the stand-in lacks, so a click chooses the view's working plane: the plane of the
    /// view through the clicked point. It is handed down (FINISHED_CONTINUE).
    /// </summary>
    public class ToolChoosePlane : Tool
    {
        public ToolChoosePlane(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.WORKING_PLANE)
        {
        }

        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            ViewMan2D viewMan = CurrentViewMap == null ? null : CurrentViewMap.ViewMan as ViewMan2D;
            Brivelin.CyMath.Vector3 normal = viewMan != null ? viewMan.Transform.ZAxis : new Brivelin.CyMath.Vector3(0, 0, 1);
            resultingObject = new Brivelin.CyMath.Plane(normal, point);
            return Result.FINISHED_CONTINUE;
        }
    }
}
