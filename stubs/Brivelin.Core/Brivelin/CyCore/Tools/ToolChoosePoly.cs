// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Lets the user pick a drawn polygon (closed, or with <c>allowOpen</c> any) for the tool below it;
    /// picking needs the views' object geometry, which the stand-in lacks, so a point ends it without one.
    /// </summary>
    public class ToolChoosePoly : Tool
    {
        public ToolChoosePoly(Document doc, BFoil foil, bool allowOpen, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.None)
        {
        }

        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            return Result.Abort;
        }
    }
}
