using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using DortaRo.Elements.BarElements;

namespace DortaRo.Tools.BarElements
{
    /// <summary>
    /// Inserts a plumb (vertical) bar: it stands at the first point and reaches the height of the
    /// picked roof surface's plane above the second (a plan click has no height of its own).
    /// </summary>
    public class ToolInsertBar2PPlumb : ToolInsertBar2P
    {
        public ToolInsertBar2PPlumb(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProperties)
            : base(doc, foil, undoText, cursor, exclusiveMode, barProperties)
        {
        }

        protected override Line3 GetAxis(Vector3 first, Vector3 second)
        {
            double top = referencePlane != null ? referencePlane.GetZHeightAt(second.x, second.y) : second.z;
            return new Line3(first, new Vector3(first.x, first.y, top));
        }
    }
}
