// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that draws a rectangle: two opposite corners, or an edge and a point of the opposite edge.</summary>
    public abstract class ToolRectangle : ToolPointsBase
    {
        public enum RectType
        {
            Standard,
            Normal = Standard,
            DiagonalRect = Standard,
            Rectangle = Standard,
            TwoPoints = Standard,
            Poly2Pts = Standard,
            PolyArea = Standard,

            COUNT_2 = Standard,
            Directed,
            Rounded = Directed,
            ThreePoints = Directed,
            BoundingBox,
            PolylineToRectangle,
            Square,
            XZVertical
        }

        /// <summary>A rectangle of the type, square to the axis (the parts pass 2 or the Z axis: a rectangle in plan);
        /// it takes two corners, a directed one an edge and a point of the opposite edge, a polyline to rectangle the points the part
        /// counts (the building extension's: an edge, a point of the opposite edge, a reference point and its target).</summary>
        protected ToolRectangle(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int axis, RectType rectType)
            : base(doc, foil, undoText, cursor, exclusiveMode, rectType == RectType.Directed ? 3 : rectType == RectType.PolylineToRectangle ? axis : 2)
        {
            Type = rectType;
        }

        /// <summary>A rectangle by two opposite corners.</summary>
        protected ToolRectangle(Document doc, BFoil foil, string undoText)
            : this(doc, foil, undoText, null, ExclusiveMode.None, 2, RectType.Standard)
        {
        }

        public RectType Type { get; }
    }
}
