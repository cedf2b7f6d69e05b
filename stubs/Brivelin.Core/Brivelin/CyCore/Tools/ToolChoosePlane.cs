// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Lets the user choose a plane (a face or the working plane) for the tool below it; choosing needs
    /// the views' object geometry, which the stand-in lacks, so a point ends it without a plane.
    /// </summary>
    public class ToolChoosePlane : Tool
    {
        public ToolChoosePlane(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.None)
        {
        }

        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            return Result.Abort;
        }
    }
}
