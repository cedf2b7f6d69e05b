// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore
{
    /// <summary>The view map of a plan view: maps the view manager's coordinates into a rectangle of the window.</summary>
    public class ViewMap2D : ViewMapGeo
    {
        /// <summary>The objects of the searched types under the point; finding them needs the view's drawing, so the stand-in finds none.</summary>
        public Brivelin.CyCore.Collections.BaseObjectCollList ObjectsUnderCursor(Vector3 point, ObjectDetectionArgs detectionArgs)
        {
            return new Brivelin.CyCore.Collections.BaseObjectCollList();
        }

        /// <summary>Maps view-manager coordinates (min to max) onto a device rectangle, y upwards.</summary>
        public class CoordTrans
        {
            public CoordTrans()
            {
            }

            public CoordTrans(Rectangle deviceRect, Vector3 min, Vector3 max)
            {
                Construct(deviceRect, min, max);
            }

            public Rectangle DeviceRect { get; private set; }

            public Vector3 Min { get; private set; }

            public Vector3 Max { get; private set; }

            public bool IsConstructed
            {
                get { return Min != null && Max != null; }
            }

            public void Construct(Rectangle deviceRect, Vector3 min, Vector3 max)
            {
                DeviceRect = deviceRect;
                Min = new Vector3(min);
                Max = new Vector3(max);
            }

            /// <summary>Device pixels per unit: the smaller of both directions, so that min to max fits.</summary>
            public double Factor
            {
                get
                {
                    double dx = Math.Abs(Max.x - Min.x), dy = Math.Abs(Max.y - Min.y);
                    double fx = dx > 0 ? DeviceRect.Width / dx : double.MaxValue;
                    double fy = dy > 0 ? DeviceRect.Height / dy : double.MaxValue;
                    double f = Math.Min(fx, fy);
                    return f == double.MaxValue || f <= 0 ? 1.0 : f;
                }
            }

            public Point ToDC(double x, double y)
            {
                double f = Factor;
                return new Point((int)Math.Round(DeviceRect.Left + (x - Math.Min(Min.x, Max.x)) * f),
                                 (int)Math.Round(DeviceRect.Bottom - (y - Math.Min(Min.y, Max.y)) * f));
            }

            public Vector2 FromDC(Point point)
            {
                double f = Factor;
                return new Vector2(Math.Min(Min.x, Max.x) + (point.X - DeviceRect.Left) / f,
                                   Math.Min(Min.y, Max.y) + (DeviceRect.Bottom - point.Y) / f);
            }
        }

        protected CoordTrans coordTrans = new CoordTrans();
        protected Point currentMousePos;
        protected bool cursorCleared;
        private Vector3 m_viewPortMin;
        private Vector3 m_viewPortMax;

        public ViewMap2D(IView view, ViewMan2D viewMan) : base(view, viewMan, viewMan.PendingViewForm)
        {
        }

        public ViewMan2D ViewMan2D
        {
            get { return viewMan as ViewMan2D; }
        }

        /// <summary>A device point in the view manager's plane coordinates.</summary>
        public Vector2 DCtoViewManC(Point devicePoint)
        {
            return new Vector2(((ViewMan2D)ViewMan).WCtoViewManC(DCtoWC(devicePoint)));
        }

        public ToolStack ToolStack
        {
            get { return viewMan.Document.ToolStack; }
        }

        public bool IsCursorCleared
        {
            get { return cursorCleared; }
        }

        public WorkingPlane WorkingPlane
        {
            get { return activeFoil != null ? activeFoil.WorkingPlane : new WorkingPlane(string.Empty); }
        }

        /// <summary>Fits the model area wcMin to wcMax into the window.</summary>
        public virtual void InitViewMap(Vector3 wcMin, Vector3 wcMax)
        {
            Rectangle rect = viewForm != null ? viewForm.ClientRectangle : ViewControl.ClientRectangle;
            coordTrans.Construct(rect, ViewMan2D.WCtoViewManC(wcMin), ViewMan2D.WCtoViewManC(wcMax));
        }

        public void InitViewMap(CoordTrans trans)
        {
            coordTrans = trans;
        }

        /// <summary>The shown area in model coordinates.</summary>
        public void SetViewPort(Vector3 wcMin, Vector3 wcMax)
        {
            m_viewPortMin = new Vector3(wcMin);
            m_viewPortMax = new Vector3(wcMax);
        }

        /// <summary>Copies the shown area (model coordinates) into the two vectors.</summary>
        public void GetViewPort(Vector3 wcMin, Vector3 wcMax)
        {
            if (m_viewPortMin == null)
            {
                return;
            }
            wcMin.x = m_viewPortMin.x; wcMin.y = m_viewPortMin.y; wcMin.z = m_viewPortMin.z;
            wcMax.x = m_viewPortMax.x; wcMax.y = m_viewPortMax.y; wcMax.z = m_viewPortMax.z;
        }

        /// <summary>The shown area in the view manager's coordinates.</summary>
        public void ViewPortViewManC(out Vector2 min, out Vector2 max)
        {
            if (m_viewPortMin != null)
            {
                min = new Vector2(ViewMan2D.WCtoViewManC(m_viewPortMin));
                max = new Vector2(ViewMan2D.WCtoViewManC(m_viewPortMax));
            }
            else if (coordTrans.IsConstructed)
            {
                min = new Vector2(coordTrans.Min);
                max = new Vector2(coordTrans.Max);
            }
            else
            {
                min = new Vector2();
                max = new Vector2();
            }
        }

        public Point ViewManCtoDC(Vector2 point)
        {
            return coordTrans.IsConstructed ? coordTrans.ToDC(point.x, point.y) : WCtoDC(new Vector3(point));
        }

        public Point ViewManCtoDC(Vector3 point)
        {
            return ViewManCtoDC(new Vector2(point));
        }

        /// <summary>Draws the view into the clip rectangle: the stand-in clears it (the plan itself needs the renderer).</summary>
        public void DrawAll(Graphics graphics, Rectangle clipRectangle)
        {
            graphics.FillRectangle(Brushes.White, clipRectangle);
        }

        /// <summary>Whether the tool may work in this view map.</summary>
        public virtual bool IsValid(IViewMapGeo startViewMap, Tool tool)
        {
            return true;
        }

        /// <summary>Draws the tool cursor (the stand-in's views draw no cursor).</summary>
        public virtual void UpdateView(ViewUpdateReason reason, IViewMap viewMap, Graphics graphics)
        {
            UpdateView(reason, viewMap);
        }

        /// <summary>Draws the view into the image; the stand-in draws the empty sheet.</summary>
        public virtual bool DrawAllToImage(Image image)
        {
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
            }
            return true;
        }

        public virtual void ZoomFactor(double factor, bool immediateUpdate)
        {
            if (factor > 0)
            {
                PixelsPerUnit *= factor;
            }
            if (immediateUpdate)
            {
                UpdateView();
            }
        }

        public virtual void ZoomRect(BBox2 zoomBox)
        {
            if (zoomBox == null || zoomBox.IsEmpty)
            {
                return;
            }
            Rectangle rect = ViewControl.ClientRectangle;
            double dx = Math.Max(zoomBox.max.x - zoomBox.min.x, 1e-9), dy = Math.Max(zoomBox.max.y - zoomBox.min.y, 1e-9);
            PixelsPerUnit = Math.Min(Math.Max(rect.Width, 1) / dx, Math.Max(rect.Height, 1) / dy);
            Origin = new Point((int)Math.Round(-zoomBox.min.x * PixelsPerUnit), (int)Math.Round(Math.Max(rect.Height, 1) + zoomBox.min.y * PixelsPerUnit));
            UpdateView();
        }

        /// <summary>Zooms by the factor, keeping the model point p where it is in the window.</summary>
        public virtual void ZoomFactorAtCursorPos(Vector3 p, double factor)
        {
            Point before = WCtoDC(p);
            ZoomFactor(factor, false);
            Point after = WCtoDC(p);
            Origin = new Point(Origin.X + before.X - after.X, Origin.Y + before.Y - after.Y);
            UpdateView();
        }

        public virtual void ShowAll()
        {
            ZoomAll();
        }

        public virtual void PanStepX(int panStep, bool immediateUpdate)
        {
            Origin = new Point(Origin.X + panStep, Origin.Y);
            if (immediateUpdate)
            {
                UpdateView();
            }
        }

        public virtual void PanStepY(int panStep, bool immediateUpdate)
        {
            Origin = new Point(Origin.X, Origin.Y + panStep);
            if (immediateUpdate)
            {
                UpdateView();
            }
        }

        public virtual void PanStepXY(int panStepX, int panStepY)
        {
            Origin = new Point(Origin.X + panStepX, Origin.Y + panStepY);
            UpdateView();
        }

        /// <summary>Snaps the point to objects; the stand-in finds none.</summary>
        public virtual bool Snap(Vector3 point, SnapInfo snapInfo)
        {
            return false;
        }

        public bool Snap(Vector3 point, SnapInfo snapInfo, ObjectDetectionArgs detectionArgs)
        {
            return false;
        }

        public bool SnapOnObjects(Vector3 point, SnapInfo snapInfo)
        {
            return false;
        }

        /// <summary>Picks the objects at the point; the stand-in's views have no hit test.</summary>
        public virtual bool SelectByPoint(Vector3 point, SelectionList selectedObjects)
        {
            return false;
        }

        public virtual void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
        {
        }

        public virtual void OnClosed(object sender, EventArgs e)
        {
        }

        public virtual ObjectToolTipInfo GetToolTipInfoAtPoint(Point point)
        {
            return null;
        }
    }
}
