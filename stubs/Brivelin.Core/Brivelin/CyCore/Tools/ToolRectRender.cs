// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Renders the rectangle of two points; rendering needs the CAD engine, so the tool ends after the rectangle.</summary>
    public class ToolRectRender : Tool
    {
        public ToolRectRender(Document doc, BFoil foil) : base(doc, foil, null)
        {
        }

        protected override Result TransferPoint(Vector3 point)
        {
            return Points.Count < 2 ? Result.Continue : Result.Finished;
        }
    }
}
