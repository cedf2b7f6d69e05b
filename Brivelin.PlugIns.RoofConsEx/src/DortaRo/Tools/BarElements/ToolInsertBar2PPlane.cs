using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using DortaRo.Elements.BarElements;

namespace DortaRo.Tools.BarElements
{
    /// <summary>
    /// Inserts a bar between two points taken onto the reference plane: each point is moved
    /// vertically onto the plane of the picked roof surface.
    /// </summary>
    public class ToolInsertBar2PPlane : ToolInsertBar2P
    {
        public ToolInsertBar2PPlane(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProperties)
            : base(doc, foil, undoText, cursor, exclusiveMode, barProperties)
        {
        }

        protected override Line3 GetAxis(Vector3 first, Vector3 second)
        {
            if (referencePlane == null)
                return base.GetAxis(first, second);
            return new Line3(OntoPlane(first), OntoPlane(second));
        }

        /// <summary>
        /// The point moved vertically onto the reference plane (unchanged for a vertical plane).
        /// </summary>
        private Vector3 OntoPlane(Vector3 point)
        {
            Vector3 n = referencePlane.Normal;
            if (System.Math.Abs(n.z) < 1e-9)
                return new Vector3(point);
            Vector3 o = referencePlane.Point;
            double z = o.z - (n.x * (point.x - o.x) + n.y * (point.y - o.y)) / n.z;
            return new Vector3(point.x, point.y, z);
        }
    }
}
