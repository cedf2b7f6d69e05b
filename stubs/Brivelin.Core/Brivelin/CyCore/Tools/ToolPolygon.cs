// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// A tool that takes a polyline or polygon: each point a view hands is added to Poly, and the
    /// click's release is passed to OnMouseUp, where a tool decides whether it has enough.
    /// </summary>
    public abstract class ToolPolygon : Tool
    {
        public enum PolyType
        {
            Open,
            Polygon
        }

        private readonly Poly3 poly = new Poly3();

        protected ToolPolygon(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, PolyType polyType)
            : base(doc, foil, undoText, null, exclusiveMode)
        {
            this.cursor = cursor;
            Type = polyType;
            poly.Closed = polyType == PolyType.Polygon;
        }

        public PolyType Type { get; private set; }

        /// <summary>The points taken so far.</summary>
        public Poly3 Poly
        {
            get { return poly; }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            poly.Points.Add(new Vector3(point));
            return OnMouseUp(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), currentViewMap, null);
        }
    }
}
