/*
 * Draws rectangles from picked points, either from two opposite corners aligned to the 2D view or
 * from a base side plus a third point giving the width. Each finished rectangle becomes a BaseRect
 * inserted into the document. The point list and counter are then reset, and TransferPoint reports
 * Running, so the tool keeps drawing new rectangles. CreateBaseRect can be overridden and rejects
 * rectangles that have a side of zero length.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.Graphics2D
{
    /// <summary>
    /// Defines a tool that lets the user draw a rectangle into a <see cref="V2DView"/>.
    /// </summary>
    public class RectTool : ToolRectangle
    {
        /// <summary>
        /// Shared by every rectangle drawn. It is taken from the BaseRect entry of the registered
        /// base properties, or created as a Rect-type set when none is registered.
        /// </summary>
        private readonly Filled2DProperties rectProps;

        /// <summary>
        /// Initializes a new instance of the <see cref="RectTool"/> class.
        /// </summary>
        /// <param name="doc">The document to work on.</param>
        /// <param name="foil"><inheritdoc/></param>
        /// <param name="undoText"><inheritdoc/></param>
        /// <param name="rectType">Determines the way the rectangle is drawn.</param>
        /// <param name="nPoints">The number of points to specify.</param>
        public RectTool(Document doc, BFoil foil, string undoText, int nPoints, RectType rectType) :
            base(doc, foil, undoText, (CyCore.Cursors.Cursor) null, ExclusiveMode.NotSet, nPoints, rectType)
        {
            restrictToWorkingPlane = false;
            // Lets picked points snap to vertices and edge midpoints of existing objects.
            adjustAtObjectFlags = SnapOnObjectFlags.Vertex | SnapOnObjectFlags.EdgeCenter;
            rectProps = (Filled2DProperties) CyCore.Application.BaseProps.FindBaseProperties(typeof (BaseRect), 0);
            if (rectProps == null)
                rectProps = new Filled2DProperties(typeof (BaseRect), 0, Filled2DType.Rect);
            CreateDefaultCursor(false);
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
				var list = new BasePropertiesCollList();
                list.Add(rectProps);
                return list;
            }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // Running is returned whatever the base reports, so this path never ends the tool.
            if (base.TransferPoint(point) == Result.Finished)
            {
                DrawRect();
				this.Points.Clear();
                // Count is reset together with Points so that the next pick counts as the first
                // corner of a new rectangle.
                Count = 0;
            }
            return Result.Running;
        }

        /// <summary>
        /// p2 and p4 must be the two corners next to p1, and p3 the opposite one, because the side
        /// lengths are measured from p1. For example, p1=(0,0), p2=(5,0), p4=(0,0) gives breadth 0,
        /// so null is returned and nothing is inserted.
        /// </summary>
        protected virtual BaseRect CreateBaseRect(bool viewSpecific, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, bool showUserMessage)
        {
            double len = p1.GetDistanceTo(p2);
            double breadth = p1.GetDistanceTo(p4);

            if (Util.NearZero(len) || Util.NearZero(breadth))
            {
                if (showUserMessage)
                    MessageBox.Show(null, ResourceHelper.GetString("msgBoxZeroSize"),
                                    ResourceHelper.GetString("strUserValidationTitle"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }

            return new BaseRect(document, viewSpecific, p1, p2, p3, p4, rectProps, true);
        }

        private void DrawRect()
        {
            // Nothing is drawn unless the current view map's manager is a ViewMan2D, because the
            // Standard case needs its coordinate conversions.
            ViewMan2D vm2D = currentViewMap.ViewMan as ViewMan2D;
            if (vm2D == null)
                return;

            // Despite its name, this holds the view-specific preference that is passed to
            // CreateBaseRect.
            bool visible = vm2D.PrefersViewSpecific;
            switch (Type)
            {
                case RectType.Standard:
                    {
                        // The two picked diagonal corners are mapped into view-manager coordinates
                        // so the rectangle is axis-aligned there. Each missing corner combines the
                        // x of one pick with the y of the other. For example, (0,0) and (4,3) give
                        // (0,3) and (4,0), passed in the order (0,0), (0,3), (4,3), (4,0), which
                        // gives sides 3 and 4.
                        Vector2 P0VMC = new Vector2(vm2D.WCtoViewManC(Points[0]));
                        Vector2 P1VMC = new Vector2(vm2D.WCtoViewManC(Points[1]));
                        Vector2 P2VMC = new Vector2(P0VMC.x, P1VMC.y);
                        Vector2 P3VMC = new Vector2(P1VMC.x, P0VMC.y);
                        Vector3 P0VM = vm2D.ViewManCtoWC(P0VMC);
                        Vector3 P1VM = vm2D.ViewManCtoWC(P2VMC);
                        Vector3 P2VM = vm2D.ViewManCtoWC(P1VMC);
                        Vector3 P3VM = vm2D.ViewManCtoWC(P3VMC);
                        BaseRect polylinetemp = CreateBaseRect(visible, P0VM, P1VM, P2VM, P3VM, true);
                        if (polylinetemp == null)
                            return;
                        if (polylinetemp.IsViewSpecific)
                            document.InsertExclusively(polylinetemp, currentViewMap, undoText);
                        else
                            document.Insert(polylinetemp, foil, undoText);
                        return;
                    }

                case RectType.Directed:
                    {
                        // The first two points form one side. ONB is the PerpendicularPoint of the
                        // third point on the line through them, and the offset from ONB to the
                        // third point is added to both base points to form the opposite side. For
                        // example, with points (0,0,0), (4,0,0), (1,2,0) and ONB at (1,0,0), the
                        // offset is (0,2,0) and the corners are (0,0), (0,2), (4,2), (4,0).
                        Vector3 ONB = new Line3(Points[0], Points[1]).PerpendicularPoint(Points[2]);

                        Vector3 ONBV = Points[2] - ONB;

                        Vector3 P0 = Points[0];
                        Vector3 P1 = Points[0] + ONBV;
                        Vector3 P2 = Points[1] + ONBV;
                        Vector3 P3 = Points[1];

                        BaseRect polylinetemp = CreateBaseRect(visible, P0, P1, P2, P3, true);
                        if (polylinetemp == null)
                            return;
                        if (polylinetemp.IsViewSpecific)
                            document.InsertExclusively(polylinetemp, startViewMap, undoText);
                        else
                            document.Insert(polylinetemp, foil, undoText);
                        return;
                    }
            }
        }
    }
}
