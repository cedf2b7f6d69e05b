/*
 * Lets the user enter a polygon point by point and inserts it into the document as a BasePoly,
 * then starts over so another polygon can be drawn with the same tool still active. The three
 * completion paths are a key press, Finish and a point transfer. Each one catches a Finished
 * result from the base class, calls DrawPoly, clears the collected points and reports Running
 * instead. Every polygon created this way gets the one shared polyProps instance.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.Graphics2D
{
    /// <summary>
    /// Defines a tool that lets the user draw a polygon into a <see cref="V2DView"/>.
    /// </summary>
    public class PolyTool : ToolPolygon
    {
        /// <summary>
        /// Comes from the application-wide base properties registered for BasePoly. When none are
        /// registered, a new Poly-type Filled2DProperties is used instead.
        /// </summary>
        private readonly Filled2DProperties polyProps;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolyTool"/> class.
        /// </summary>
        /// <param name="doc">The document to work on.</param>
        /// <param name="foil"><inheritdoc/></param>
        /// <param name="undoText"><inheritdoc/></param>
        /// <param name="polyType">Determines the way the polyline is drawn.</param>
        public PolyTool(Document doc, BFoil foil, string undoText, PolyType polyType) :
            base(doc, foil, undoText, (CyCore.Cursors.Cursor) null, ExclusiveMode.NotSet, polyType)
        {
            restrictToWorkingPlane = false;
            polyProps = (Filled2DProperties) CyCore.Application.BaseProps.FindBaseProperties(typeof (BasePoly), 0);
            if (polyProps == null)
                polyProps = new Filled2DProperties(typeof (BasePoly), 0, Filled2DType.Poly);
            CreateDefaultCursor(false);
        }

        /// <summary>
        /// A new list is built on each call, but it always holds the same polyProps object, so
        /// edits made through it affect every later polygon.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
				var list = new BasePropertiesCollList();
                list.Add(polyProps);
                return list;
            }
        }

        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            var result = base.OnKeyDown(sender, e, viewMap);
            // Turning Finished into Running keeps the tool active, and clearing the points means
            // the next key or click starts an empty polygon.
            if (result == Result.Finished)
            {
                DrawPoly();
                Poly.Points.Clear();
                return Result.Running;
            }
            return result;
        }

        public override Tool.Result Finish(bool aborted)
        {
            var result = base.Finish(aborted);
            if (result == Result.Finished)
            {
                DrawPoly();
                Poly.Points.Clear();
                result = Result.Running;
            }
            return result;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            var result =  base.TransferPoint(point);
            if (result == Result.Finished)
            {
                DrawPoly();
				Poly.Points.Clear();
                result = Result.Running;
            }
            return result;
        }

        /// <summary>
        /// Whether the object is view-specific follows the preference of the starting view map's
        /// manager. It stays false when that manager is not a ViewMan2D.
        /// </summary>
        private void DrawPoly()
        {
            var viewSpecific = false;
            var vm2D = startViewMap.ViewMan as ViewMan2D;
            if (vm2D != null)
                viewSpecific = vm2D.PrefersViewSpecific;

            // An open polygon with at least three points is closed automatically when its last
            // point nearly equals its first. For example, points (0,0), (4,0), (4,3), (0,0) become
            // a closed triangle-shaped poly.
            if (!Poly.Closed && Poly.Points.Count > 2 && Poly.Points[0].NearEqual(Poly.Points[Poly.PointCount - 1]))
                Poly.Closed = true;

			var polytemp = new BasePoly(document, viewSpecific, Poly, polyProps, true, true);
            // A view-specific object is inserted only into the starting view map. Any other object
            // goes onto the foil. Both inserts use the same undo text.
            if (polytemp.IsViewSpecific)
                document.InsertExclusively(polytemp, startViewMap, undoText);
            else
                document.Insert(polytemp, foil, undoText);
        }
    }
}
