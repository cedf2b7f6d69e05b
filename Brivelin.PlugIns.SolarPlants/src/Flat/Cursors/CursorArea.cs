/*
 * Draws the cursor for a polygon area tool: in 2D a small XOR crosshair at the pointer plus a
 * preview of the polygon the tool would build through the current point. When enabled at
 * construction, it also draws a 3D crosswire and a polygon that faces the camera. Both drawing
 * paths ask the tool, if it implements IPolyAreaToolExtended, for a fresh preview polygon on every
 * call. The preview therefore follows the pointer without the cursor keeping any polygon of its
 * own.
 */
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.PlugIns.SolarPlants.Flat.Tools;

namespace Brivelin.PlugIns.SolarPlants.Flat.Cursors
{
    /// <summary>
    /// Cursor für Area-Tool
    /// </summary>
    public class CursorArea : Cursor
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tool">Tool, was diesen Cursor benutzt</param>
        public CursorArea(Tool tool) : this(tool, false)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tool">Das die Cursor benutzende Tool.</param>
        /// <param name="show3D">Flag für Anzeige in der 3D-Ansicht</param>
        public CursorArea(Tool tool, bool show3D) : base(tool)
        {
            // With show3D false the drawing flags are cleared, so Draw3D later stops at its
            // visibility check and only the 2D drawing appears.
            if (show3D) {
                this.CreateDefaultCursor3D();
            } else {
                drawFlags = CursorDrawingFlags.None;
            }
        }

        /// <summary>
        /// Zeichnet diesen Cursor und gegebenenfalls die Selektionslinie.
        /// </summary>
        /// <param name="graphics">Framebuffer.</param>
        /// <param name="viewMap">Viewmap, in welches der Cursor zeichnet.</param>
        /// <param name="point">Weltkoordinate, der dargestellt werden soll.</param>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            System.Drawing.Point dcPoint = viewMap.WCtoDC(point);

            IPolyAreaToolExtended tool = this.Tool as IPolyAreaToolExtended;
            if (tool != null) {
                // The previous preview lines are cleared on every draw, even when the tool returns
                // no polygon, so edges from an earlier pointer position do not remain.
                Lines3D.Clear();
                Poly3 pol = tool.CreatePolygon(point);
                if (pol != null) {
                    Lines3DAddPoly(pol);
                    // The base class draws the collected preview edges; it runs only when the tool
                    // produced a polygon and is given the zero vector rather than the pointer
                    // position.
                    base.Draw(graphics, viewMap, Vector3.zeroVector);
                }
            }
            // Each crosshair arm reaches 10 pixels either side of the device point, e.g. a pointer
            // at (100, 50) gives a vertical line from (100, 40) to (100, 60) and a horizontal one
            // from (90, 50) to (110, 50).
            using (GdiXorDrawing xorDrawing = new Cursor.GdiXorDrawing(graphics, lineWidth, lineColor)) {
                // Vertical
                System.Drawing.Point p1 = new System.Drawing.Point(dcPoint.X, dcPoint.Y - 10);
                System.Drawing.Point p2 = new Point(dcPoint.X, dcPoint.Y + 10);
                xorDrawing.DrawLine(p1, p2);

                // Horizontal
                p1.X = dcPoint.X - 10;
                p1.Y = dcPoint.Y;
                p2.X = dcPoint.X + 10;
                p2.Y = dcPoint.Y;
                xorDrawing.DrawLine(p1, p2);
            }
        }

        /// <summary>
        /// Virtuelle Methode zum Zeichnen des 3D-Cursors.
        /// </summary>
        /// <param name="viewMap">ViewMap, in welches gezeichnet wird.</param>
        /// <param name="point">Punktkoordinate in der Viewebene.</param>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            // Drawing needs both a 3D view map and an existing visual object; without either
            // nothing is changed.
            ViewMap3D vm3D = viewMap as ViewMap3D;
            if (vm3D == null) {
                return;
            }

            if (this.visuObject == null) {
                return;
            }
            // Old lines and faces are removed before the visibility check, so a hidden cursor
            // leaves no stale geometry in the view.
            this.visuObject.Lines3D.Clear();
            this.visuFaces.ClearGeometry();

            if (!drawFlags.AnyFlagsSet(CursorDrawingFlags.Cursor3DVisible)) {
                return;
            }

            DrawCrosswire3D(point, null);

            IPolyAreaToolExtended tool = this.Tool as IPolyAreaToolExtended;
            if (tool != null) {
                Poly3 pol = tool.CreatePolygon(point);
                if (pol != null) {
                    Vector3 normal = null;
                    // A plane is only sought for at least three points; with fewer points or no
                    // plane the polygon is drawn with the +Z normal.
                    if (pol.PointCount >= 3) {
                        CyMath.Plane plane = pol.GetPolygonPlane();
                        if (plane != null) {
                            normal = plane.Normal;
                            // A positive dot product with the camera direction means the normal
                            // points away from the viewer, so it is negated to face the camera.
                            if (Vector3.DotProduct(vm3D.Camera.Direction, normal) > 0) {
                                normal *= -1;
                            }
                        }
                    }
                    DrawPolygon3D(pol, normal == null ? Vector3.unitZ : normal, null);
                }
            }

            // The refilled visual object is handed to the 3D view on every call that passes the
            // checks above.
            vm3D.AddVisuObject(this.visuObject);
        }
    }
}
