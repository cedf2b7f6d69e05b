/*
 * Collects polygons and lines, and each add or clear calls Invalidate so the control repaints.
 * OnPaint takes the bounding box of every point, scales it to 90% of the smaller fit, centres it
 * and flips Y upward. Polygons are sorted by priority, so lower values paint first and are covered
 * by higher ones. Lines are drawn last, dash-dot, over all polygons. GraphicsScale uses the same
 * bounding box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace FenviVan.MelvaTix.DortaRo.V2D
{
    /// <summary>
    /// A 2D preview: holds lines and polygons (drawn by priority, lowest first) and paints them
    /// scaled to fit the control.
    /// </summary>
    public class View2DPreviewCrtl : UserControl
    {
        /// <summary>
        /// One stored polygon; a null Fill gives an outline only, and a null Line draws black.
        /// </summary>
        private class PreviewPoly
        {
            public Poly2 Poly;
            public int Priority;
            public LineProperties Line;
            public HatchFillProperties Fill;
        }

        private readonly List<PreviewPoly> polys = new List<PreviewPoly>();
        private readonly List<KeyValuePair<Line2, LineProperties>> lines = new List<KeyValuePair<Line2, LineProperties>>();

        public View2DPreviewCrtl()
        {
            // Double buffering stops flicker when the whole drawing is redrawn on each Invalidate.
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// Model units per 100 pixels of the control at the current fit (1 when empty).
        /// </summary>
        public double GraphicsScale
        {
            get
            {
                RectangleF box = Extents();
                // Returns 1 for no points, a single point or zero width. Example: box 50 by 20,
                // control 400 by 300 gives 50 * 100 / 300 ≈ 16.7.
                if (box.Width <= 0 && box.Height <= 0 || Width <= 0)
                    return 1.0;
                return Math.Max(box.Width, box.Height) * 100.0 / Math.Max(1, Math.Min(Width, Height));
            }
        }

        /// <summary>
        /// The polygon is kept by reference, so later changes to it show on the next repaint.
        /// </summary>
        public void AddPoly(Poly2 poly, int priority, Filled2DType type, LineProperties lineProps, HatchFillProperties fillProps)
        {
            polys.Add(new PreviewPoly { Poly = poly, Priority = priority, Line = lineProps, Fill = fillProps });
            Invalidate();
        }

        public void AddLine(Line2 line, LineProperties lineProps)
        {
            lines.Add(new KeyValuePair<Line2, LineProperties>(line, lineProps));
            Invalidate();
        }

        public void ClearObjectList()
        {
            polys.Clear();
            lines.Clear();
            Invalidate();
        }

        private RectangleF Extents()
        {
            // Starting min at MaxValue and max at MinValue lets the first point set both; with no
            // points minX stays above maxX and Empty is returned.
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            Action<Vector2> add = v => { minX = Math.Min(minX, v.x); minY = Math.Min(minY, v.y); maxX = Math.Max(maxX, v.x); maxY = Math.Max(maxY, v.y); };
            foreach (PreviewPoly p in polys)
                foreach (Vector2 v in p.Poly.Points)
                    add(v);
            foreach (var l in lines)
            {
                add(l.Key.p1);
                add(l.Key.p2);
            }
            if (minX > maxX)
                return RectangleF.Empty;
            return new RectangleF((float)minX, (float)minY, (float)(maxX - minX), (float)(maxY - minY));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RectangleF box = Extents();
            // Nothing is drawn when the box has no size at all; a box flat in only one direction
            // still paints.
            if (box.Width <= 0 && box.Height <= 0)
                return;
            // The 1e-6 floor avoids division by zero for flat boxes. Example: box 50 by 20 on 400
            // by 300 gives 0.9 * min(8, 15) = 7.2 pixels per unit.
            float scale = 0.9f * Math.Min(Width / Math.Max(box.Width, 1e-6f), Height / Math.Max(box.Height, 1e-6f));
            // Maps the box centre to the control centre and negates Y, because screen Y grows
            // downward.
            Func<Vector2, PointF> map = v => new PointF(Width / 2f + ((float)v.x - box.X - box.Width / 2f) * scale,
                Height / 2f - ((float)v.y - box.Y - box.Height / 2f) * scale);
            // Sorts the stored list in place on every paint; List.Sort is unstable, so equal
            // priorities have no fixed order.
            polys.Sort((a, b) => a.Priority.CompareTo(b.Priority));
            foreach (PreviewPoly p in polys)
            {
                if (p.Poly.Points.Count < 2)
                    continue;
                PointF[] pts = p.Poly.Points.ConvertAll(v => map(v)).ToArray();
                // Fill goes down before the outline so the edge stays visible on top.
                if (p.Fill != null)
                    using (Brush brush = new SolidBrush(p.Fill.FillColor))
                        e.Graphics.FillPolygon(brush, pts);
                using (Pen pen = new Pen(p.Line != null ? p.Line.LineColor : Color.Black))
                    e.Graphics.DrawPolygon(pen, pts);
            }
            foreach (var l in lines)
                using (Pen pen = new Pen(l.Value != null ? l.Value.LineColor : Color.Black) { DashStyle = DashStyle.DashDot })
                    e.Graphics.DrawLine(pen, map(l.Key.p1), map(l.Key.p2));
        }
    }
}
