/*
 * Draws the rubber-band preview for a rectangle-based slope tool, plus a crosshair at the cursor.
 * After the first point, it outlines the rectangle from that point to the cursor. After two
 * points, it outlines the fixed rectangle and adds an arrow across it whose axis and direction
 * follow the cursor's position relative to the rectangle's center.
 */
namespace Brivelin.Plugins.Terrain {
    using System.Drawing;
    using CyCore;
    using CyCore.Cursors;
    using CyCore.Tools;
    using CyMath;
    using CyMath.Geo3D;

    public class TerrainFormSlopeCursor : Cursor {

        public TerrainFormSlopeCursor(Tool Tool)
            : base(Tool) {
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point) {
            Point p = viewMap.WCtoDC(point);

            ToolNPoints ntool = this.Tool as ToolNPoints;
            if (ntool != null && ntool.Points.Count > 0) {
                // The 3D line list is rebuilt on every draw so that earlier previews do not pile
                // up.
                Lines3D.Clear();
                if (ntool.Points.Count == 1) {
                    var begin = ntool.Points[0];
                    var end = point;

                    Lines3DAddLine(new Line3(begin.x, begin.y, 0, begin.x, end.y, 0));
                    Lines3DAddLine(new Line3(begin.x, end.y, 0, end.x, end.y, 0));
                    Lines3DAddLine(new Line3(end.x, end.y, 0, end.x, begin.y, 0));
                    Lines3DAddLine(new Line3(end.x, begin.y, 0, begin.x, begin.y, 0));
                }
                else if (ntool.Points.Count == 2) {
                    var begin = ntool.Points[0];
                    var end = ntool.Points[1];

                    Lines3DAddLine(new Line3(begin.x, begin.y, 0, begin.x, end.y, 0));
                    Lines3DAddLine(new Line3(begin.x, end.y, 0, end.x, end.y, 0));
                    Lines3DAddLine(new Line3(end.x, end.y, 0, end.x, begin.y, 0));
                    Lines3DAddLine(new Line3(end.x, begin.y, 0, begin.x, begin.y, 0));

                    var minX = System.Math.Min(begin.x, ntool.Points[1].x);
                    var minY = System.Math.Min(begin.y, ntool.Points[1].y);
                    var sizeX = System.Math.Abs(end.x - ntool.Points[0].x);
                    var sizeY = System.Math.Abs(end.y - ntool.Points[0].y);
                    var start = new Vector3(minX + sizeX / 2, minY + sizeY / 2, 0);
                    var fin = new Vector3();

                    // The dominant axis of the cursor's offset from the center picks the arrow's
                    // axis, and ties go vertical. For a rectangle from (0,0) of size (10,4), the
                    // center is (5,2). A cursor at (9,3) gives |4| > |1|, so the arrow runs from
                    // (0,2) to (10,2), pointing toward the side nearest the cursor.
                    if (System.Math.Abs(start.x - point.x) > System.Math.Abs(start.y - point.y)) {
                        fin.x = point.x > start.x ? (minX + sizeX) : minX;
                        fin.y = start.y;
                        start.x = point.x > start.x ? minX : (minX + sizeX);
                    } else {
                        fin.x = start.x;
                        fin.y = point.y > start.y ? (minY + sizeY) : minY;
                        start.y = point.y > start.y ? minY : (minY + sizeY);
                    }

                    var mainLine = new Line3(start, fin);
                    Lines3DAddLine(mainLine);

                    // The arrowhead tips sit 0.25 direction units back from the tip, offset by
                    // ±0.25 along the perpendicular in the XY plane, and are joined into a
                    // triangle.
                    var lineDir = mainLine.GetDirection(true);
                    var perpDir = lineDir.CrossProduct(Vector3.unitZ) * 0.25;
                    var pedge1 = mainLine.p2 - lineDir * 0.25 + perpDir;
                    var pedge2 = mainLine.p2 - lineDir * 0.25 - perpDir;

                    Lines3DAddLine(new Line3(fin, pedge1));
                    Lines3DAddLine(new Line3(fin, pedge2));
                    Lines3DAddLine(new Line3(pedge1, pedge2));
                }
                // The base draws the collected lines. This happens only once at least one point
                // exists.
                base.Draw(graphics, viewMap, new Vector3());
            }

            //Draw Point Cursor
            using (var gdi = new GdiXorDrawing(graphics)) {
                var p1 = new Point(p.X, p.Y - 10);
                var p2 = new Point(p.X, p.Y + 10);
                gdi.DrawLine(p1, p2);

                p1.X = p.X - 10;
                p1.Y = p.Y;
                p2.X = p.X + 10;
                p2.Y = p.Y;
                gdi.DrawLine(p1, p2);
            }
        }
    }
}
