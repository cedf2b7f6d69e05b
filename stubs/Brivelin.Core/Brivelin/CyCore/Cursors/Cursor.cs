// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor a tool shows in a view: draws itself (and the tool's rubber band) at the current point.</summary>
    public class Cursor
    {
        protected Tool tool;
        protected int lineWidth = 1;
        protected Color lineColor = Color.Black;

        public Cursor(Tool tool)
        {
            this.tool = tool;
        }

        public Tool Tool
        {
            get { return tool; }
        }

        /// <summary>Draws the cursor into a view's graphics; the plain cursor draws nothing of its own.</summary>
        public virtual void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
        }

        /// <summary>Draws the cursor into a 3D view; that needs the renderer, so nothing is drawn.</summary>
        public virtual void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
        }

        protected readonly List<Line3> lines3D = new List<Line3>();
        /// <summary>The cursor's 3D object; drawing it needs the renderer, so it is only kept.</summary>
        protected ISceneNode visuObject;

        /// <summary>The cursor's 3D lines.</summary>
        public List<Line3> Lines3D
        {
            get { return lines3D; }
        }

        public ISceneNode Cursor3D
        {
            get { return visuObject; }
            set { visuObject = value; }
        }

        public void Lines3DAddLine(Line3 line)
        {
            lines3D.Add(line);
        }

        /// <summary>Adds the edges of the polygon, closed when the polygon is.</summary>
        public void Lines3DAddPoly(Poly3 poly)
        {
            int count = poly.Points.Count;
            int edges = poly.Closed ? count : count - 1;
            for (int i = 0; i < edges; i++)
                lines3D.Add(new Line3(poly.Points[i], poly.Points[(i + 1) % count]));
        }

        public void Lines3DClear()
        {
            lines3D.Clear();
        }

        /// <summary>Adds the edges of each polygon.</summary>
        public void Lines3DAddPolys(Poly3List polys)
        {
            foreach (Poly3 poly in polys)
                Lines3DAddPoly(poly);
        }

        /// <summary>Adds the edges of each contour of each polygon.</summary>
        public void Lines3DAddPolys(Poly3ExList polys)
        {
            foreach (Poly3Ex poly in polys)
                Lines3DAddPolys(poly.Contours);
        }

        /// <summary>Takes the cursor's 3D object out of the view.</summary>
        public virtual void Clear3D(IViewMapGeo viewMap)
        {
        }

        /// <summary>Draws lines given in view manager coordinates, moved by offset, with the cursor's pen.</summary>
        protected void DrawViewManLines2D(Graphics graphics, IViewMapGeo viewMap, Vector3 offset, Line2List lines)
        {
            ViewMap2D map2D = viewMap as ViewMap2D;
            if (graphics == null || map2D == null || lines == null)
                return;
            Vector2 shift = new Vector2(offset);
            using (Pen pen = new Pen(lineColor, lineWidth))
            {
                foreach (Line2 line in lines)
                {
                    graphics.DrawLine(pen, map2D.ViewManCtoDC(line.p1 + shift), map2D.ViewManCtoDC(line.p2 + shift));
                }
            }
        }

        /// <summary>Draws on a view's graphics with a pen of the given width and colour (the inverting pen of the real views).</summary>
        public class GdiXorDrawing : IDisposable
        {
            private readonly Graphics graphics;
            private readonly Pen pen;

            public GdiXorDrawing(Graphics graphics) : this(graphics, 1, Color.Black)
            {
            }

            public GdiXorDrawing(Graphics graphics, int width, Color color)
            {
                this.graphics = graphics;
                pen = new Pen(color, width);
            }

            public GdiXorDrawing(Graphics graphics, int width, int rgb) : this(graphics, width, Color.FromArgb(rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF))
            {
            }

            /// <summary>A colour as a Win32 COLORREF (red in the low byte).</summary>
            public static int RGB(int red, int green, int blue)
            {
                return red | (green << 8) | (blue << 16);
            }

            public void DrawLine(Point start, Point end)
            {
                if (graphics != null)
                    graphics.DrawLine(pen, start, end);
            }

            public void DrawRectangle(Point corner, Point farCorner)
            {
                if (graphics != null)
                    graphics.DrawRectangle(pen, Math.Min(corner.X, farCorner.X), Math.Min(corner.Y, farCorner.Y),
                                           Math.Abs(farCorner.X - corner.X), Math.Abs(farCorner.Y - corner.Y));
            }

            public void Dispose()
            {
                pen.Dispose();
            }

            /// <summary>
            /// Draws the arc of the ellipse within the rectangle of the two corners, counter-clockwise (on screen)
            /// from the ray towards <paramref name="start"/> to the ray towards <paramref name="end"/>, as GDI's Arc.
            /// </summary>
            public void DrawArc(Point corner, Point farCorner, Point start, Point end)
            {
                Rectangle bounds = new Rectangle(Math.Min(corner.X, farCorner.X), Math.Min(corner.Y, farCorner.Y),
                                                 Math.Abs(farCorner.X - corner.X), Math.Abs(farCorner.Y - corner.Y));
                if (graphics == null || bounds.Width == 0 || bounds.Height == 0)
                    return;
                double centerX = bounds.X + bounds.Width / 2.0, centerY = bounds.Y + bounds.Height / 2.0;
                double startAngle = Math.Atan2(start.Y - centerY, start.X - centerX) * 180.0 / Math.PI;
                double endAngle = Math.Atan2(end.Y - centerY, end.X - centerX) * 180.0 / Math.PI;
                double sweep = ((startAngle - endAngle) % 360.0 + 360.0) % 360.0;
                graphics.DrawArc(pen, bounds, (float)startAngle, -(float)(sweep == 0.0 ? 360.0 : sweep));
            }
        }

        /// <summary>The point the cursor was last drawn at.</summary>
        public Vector3 Pos3D { get; } = new Vector3();

        /// <summary>Adds the polygons of the list to the cursor's 3D lines.</summary>
        public void Lines3DAddPolys(System.Collections.IEnumerable polys)
        {
            if (polys == null)
                return;
            foreach (object poly in polys)
                if (poly is Poly3)
                    Lines3DAddPoly((Poly3)poly);
        }

        /// <summary>What of the cursor is drawn in 3D views.</summary>
        protected CursorDrawingFlags drawFlags = CursorDrawingFlags.Cursor | CursorDrawingFlags.Cursor3DVisible;

        /// <summary>The faces of the cursor's 3D object.</summary>
        protected Brivelin.CyVisu.SceneGraph.GeometryNode visuFaces;

        /// <summary>The colour of the cursor's lines.</summary>
        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        /// <summary>Empties the cursor's 3D object (its lines and faces).</summary>
        protected void ClearCursor3D()
        {
            if (visuObject != null)
                visuObject.Lines3D.Clear();
            if (visuFaces != null)
                visuFaces.ClearGeometry();
        }

        /// <summary>Draws the solid into the cursor's 3D object; that needs the renderer, so nothing is drawn.</summary>
        protected void DrawSolid3D(Brivelin.CySolid.Solid solid, Brivelin.CyVisu.Color4 color)
        {
        }

        /// <summary>Gives the cursor its 3D object (lines and faces); showing it needs the renderer.</summary>

        protected void CreateDefaultCursor3D()
        {
            visuFaces = new Brivelin.CyVisu.SceneGraph.GeometryNode();
            visuObject = visuFaces;
        }

        /// <summary>Adds the lines to the cursor's 3D lines.</summary>
        public void Lines3DAddLines(IEnumerable<Line3> lines)
        {
            lines3D.AddRange(lines);
        }

        /// <summary>
        /// An arrow along the line: the shaft and two head strokes in the plane of the given normal,
        /// a fifth of the line's length long, 30 degrees off the shaft.
        /// </summary>
        protected Line3List CreateArrowLines(Line3 line, Vector3 normal)
        {
            Vector3 dir = (line.p2 - line.p1).Normalized();
            Vector3 side = Vector3.CrossProduct(normal, dir).Normalized();
            double head = (line.p2 - line.p1).Length / 5.0;
            Vector3 back = dir * (-head * Math.Cos(Math.PI / 6.0));
            Vector3 across = side * (head * Math.Sin(Math.PI / 6.0));
            return new Line3List
            {
                new Line3(line.p1, line.p2),
                new Line3(line.p2, line.p2 + back + across),
                new Line3(line.p2, line.p2 + back - across),
            };
        }

        /// <summary>Draws a line into the cursor's 3D object; that needs the renderer, so nothing is drawn.</summary>
        protected void DrawLine3D(Vector3 p1, Vector3 p2, Brivelin.CyVisu.Color4 color, bool dashed = false, bool onTop = true, bool thick = false, int width = 1)
        {
        }

        /// <summary>Draws the 3D crosswire at the point; that needs the renderer, so nothing is drawn.</summary>
        protected void DrawCrosswire3D(Vector3 point, Brivelin.CyVisu.Color4 color)
        {
        }

        /// <summary>Draws the filled polygon into the cursor's 3D object; that needs the renderer, so nothing is drawn.</summary>
        protected void DrawPolygon3D(Poly3 polygon, Vector3 normal, Brivelin.CyVisu.Color4 color)
        {
        }

        /// <summary>Draws the filled polygon in the cursor's colour (nothing is drawn, as above).</summary>
        protected void DrawPolygon3D(Poly3 polygon, Vector3 normal)
        {
        }


        /// <summary>Draws the snap line through the point (the stand-in view draws none).</summary>
        protected virtual void DrawSnapLine(Graphics graphics, System.Drawing.Point point)
        {
        }
    }
}
