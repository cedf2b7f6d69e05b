// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// A tool that takes the points of a polygon (closed) or polyline (open). The polygon is complete
    /// (Finished) when a point meets the first one, on Enter, or when the tool is finished.
    /// </summary>
    public abstract class ToolPolygon : Tool
    {
        public enum PolyType
        {
            Open,
            Closed,
            Polygon = Closed,
            Straight = Open,
            Rectangular,
            FreeStyle,
            ClosedPolygon,
            /// <summary>A polygon drawn point by point.</summary>
            PolygonOpen = Closed,
            /// <summary>An open line drawn point by point.</summary>
            Line = Open,
            /// <summary>A polygon drawn in its plane.</summary>
            Create2D = Closed,
            Static = Closed,
            Simple = Closed,
            Polyline = Open,
            /// <summary>An open line the tool lays a spline through.</summary>
            Spline,
        }

        protected ToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, PolyType polyType)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            Type = polyType;
            Poly = new Poly3();
            Poly.Closed = polyType == PolyType.Closed;
        }

        /// <summary>A polygon tool with the default cursor, sharing the tool stack.</summary>
        protected ToolPolygon(Document doc, BFoil foil, string undoText)
            : this(doc, foil, undoText, null, ExclusiveMode.None, PolyType.Closed)
        {
            CreateDefaultCursor(true);
        }

        /// <summary>The plane the points are taken in (null: the working plane).</summary>
        protected Plane referencePlane;

        public PolyType Type { get; }

        /// <summary>The points taken so far.</summary>
        public Poly3 Poly { get; }

        protected override Result TransferPoint(Vector3 point)
        {
            currentPoint = point;
            if (Poly.Points.Count > 2 && point.NearEqual(Poly.Points[0]))
            {
                Poly.Closed = true;
                count = 0;
                return Result.Finished;
            }
            Poly.Points.Add(point);
            count = Poly.Points.Count;
            return Result.Continue;
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyCode == Keys.Enter)
                return CompletePolygon();
            return base.OnKeyDown(sender, e, viewMap);
        }

        public override Result Finish(bool aborted)
        {
            if (aborted)
                return Result.Abort;
            return CompletePolygon();
        }

        private Result CompletePolygon()
        {
            count = 0;
            return Poly.Points.Count >= 2 ? Result.Finished : Result.Abort;
        }

    }
}
