// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore
{
    /// <summary>The view map of a plan view: maps the view manager's coordinates into a rectangle of the window.</summary>
    public class ViewMap2D : ViewMapGeo
    {
        /// <summary>The objects under the point (see <see cref="ObjectsAtPoint(Vector3)"/>) of the searched types (all without arguments or types), nearest first.</summary>
        public Brivelin.CyCore.Collections.BaseObjectCollList ObjectsUnderCursor(Vector3 point, ObjectDetectionArgs detectionArgs)
        {
            var objects = new Brivelin.CyCore.Collections.BaseObjectCollList();
            foreach (Selection hit in ObjectsAtPoint(point))
            {
                if (detectionArgs == null || detectionArgs.IncludeTypes.Count == 0 || detectionArgs.IncludeTypes.Exists(t => t.IsInstanceOfType(hit.BaseObject)))
                    objects.Add(hit.BaseObject);
            }
            return objects;
        }

        /// <summary>The nearest object of the searched types under a pixel of the view, or null.</summary>
        public override object ObjectUnderCursor(Point pixel, ObjectDetectionArgs args)
        {
            return ObjectUnderCursor(DCtoWC(pixel), args);
        }

        /// <summary>The nearest object of the searched types at a model point of the view, or null.</summary>
        public override object ObjectUnderCursor(Vector3 point, ObjectDetectionArgs args)
        {
            Brivelin.CyCore.Collections.BaseObjectCollList objects = ObjectsUnderCursor(point, args);
            return objects.Count > 0 ? objects[0] : null;
        }

        /// <summary>How near (in pixels) a pick must come to an object's lines to hit it.</summary>
        public const int PickRadius = 5;

        /// <summary>
        /// The objects of the foils the view shows (its own view foil and active foil with them) under the model point,
        /// nearest first: those whose plan (<see cref="GetPlanDistance"/>) lies within <see cref="PickRadius"/> pixels
        /// of the point at the view's scale; the terrain's foil (its forms and elements, outside the document's tree) with them.
        /// </summary>
        public SelectionList ObjectsAtPoint(Vector3 point)
        {
            var foils = new List<BFoil>();
            if (view != null)
                foils.AddRange(view.FoilMap.ViewFoils);
            Brivelin.CyAEC.Model.BEnvironment environment = Brivelin.CyAEC.AECManager.GetEnvironment(viewMan.Document);
            BFoil terrainFoil = environment != null && !viewMan.ViewVisibilities.ExcludedFoils.Contains(environment.Foil) ? environment.Foil : null;
            foreach (BFoil foil in new[] { viewFoil, activeFoil, terrainFoil })
                if (foil != null && !foils.Contains(foil))
                    foils.Add(foil);
            return ObjectsAtPoint(viewMan.Document, foils, new Vector2(point), PickRadius / PixelsPerUnit);
        }

        /// <summary>The objects below the foils whose plan lies within <paramref name="tolerance"/> (model units) of the point, nearest first.</summary>
        public static SelectionList ObjectsAtPoint(Document document, IEnumerable<BFoil> foils, Vector2 point, double tolerance)
        {
            var hits = new List<Selection>();
            var seen = new HashSet<IBaseObject>();
            foreach (BFoil foil in foils)
                foreach (IBaseObject candidate in document.GetAllObjects(foil))
                {
                    if (candidate is BFoil && !(candidate is Graphics2D.BSymbol) || !(candidate is BaseObject) || !seen.Add(candidate))
                        continue;
                    double distance = GetPlanDistance(candidate, point);
                    if (distance <= tolerance)
                        hits.Add(new Selection((BaseObject)candidate, distance));
                }
            var selections = new SelectionList();
            // An element within another's outline (an opening in its wall) comes before it.
            selections.AddRange(System.Linq.Enumerable.ThenBy(System.Linq.Enumerable.OrderBy(hits, s => s.Distance),
                                                              s => hits.Exists(h => h.BaseObject.Parent == s.BaseObject)));
            return selections;
        }

        /// <summary>
        /// An element's outline in plan: a wall's faces, a ceiling's contour, the plan the element gives of itself, else the bounds of its solids; null for
        /// objects without one.
        /// </summary>
        public static Poly2 GetPlanOutline(IBaseObject baseObject)
        {
            var wall = baseObject as Brivelin.CyAEC.Elements.BaseWall;
            if (wall != null && wall.WallSides.Count == 2)
            {
                var outside = wall.WallSides[Brivelin.CyAEC.Elements.Wall.WallSideType.Outside].Line;
                var inside = wall.WallSides[Brivelin.CyAEC.Elements.Wall.WallSideType.Inside].Line;
                return new Poly2(new[] { new Vector2(outside.p1), new Vector2(outside.p2), new Vector2(inside.p2), new Vector2(inside.p1) }) { Closed = true };
            }
            var ceiling = baseObject as Brivelin.CyAEC.Elements.BaseCeiling;
            if (ceiling != null)
                return ceiling.Contour;
            Poly2 plan = baseObject is BaseObject ? ((BaseObject)baseObject).GetPoly2D(null) : null;
            if (plan != null)
                return plan;
            var element = baseObject as Brivelin.CyAEC.Elements.AECElement;
            var solids = element == null ? null : element.Solids as Brivelin.CySolid.Collections.SolidCollList;
            if (solids == null || solids.Count == 0)
                return null;
            IBounds bounds = solids.GetBounds();
            return new Poly2(new[] { new Vector2(bounds.BoxMin.x, bounds.BoxMin.y), new Vector2(bounds.BoxMax.x, bounds.BoxMin.y),
                                     new Vector2(bounds.BoxMax.x, bounds.BoxMax.y), new Vector2(bounds.BoxMin.x, bounds.BoxMax.y) }) { Closed = true };
        }

        /// <summary>
        /// How far the object lies from the point in plan: 0 inside an element's outline, else the distance to it (an open one's: to its lines); a 2D
        /// object's distance to its lines (a point's to its position), a symbol's to its placed objects; infinity for objects without a plan.
        /// </summary>
        public static double GetPlanDistance(IBaseObject baseObject, Vector2 point)
        {
            Poly2 outline = GetPlanOutline(baseObject);
            if (outline != null && outline.PointCount > 0)
                return outline.Closed && outline.PointCount >= 3 && outline.IsPointInside(point) ? 0.0 : GetDistance(outline.Points, outline.Closed, point);
            var line = baseObject as Brivelin.CyCore.Graphics2D.BaseLine;
            if (line != null)
                return Math.Abs(new Line2(new Vector2(line.StartPoint), new Vector2(line.EndPoint)).GetDistanceTo(point));
            var rect = baseObject as Brivelin.CyCore.Graphics2D.BaseRect;
            if (rect != null)
                return GetDistance(System.Linq.Enumerable.Select(rect.Corners, c => new Vector2(c)), true, point);
            var poly = baseObject as Brivelin.CyCore.Graphics2D.BasePoly;
            if (poly != null)
                return GetDistance(System.Linq.Enumerable.Select(poly.Polygon.Points, c => new Vector2(c)), poly.Polygon.Closed, point);
            var path = baseObject as Brivelin.CyCore.Graphics2D.BaseLinePath;
            if (path != null)
                return GetDistance(System.Linq.Enumerable.Select(path.Polygon.Points, c => new Vector2(c)), path.Polygon.Closed, point);
            var circle = baseObject as Brivelin.CyCore.Graphics2D.BaseCircle;
            if (circle != null)
                return Math.Abs(point.GetDistanceTo(new Vector2(circle.Circle.Center)) - circle.Circle.Radius);
            var arc = baseObject as Brivelin.CyCore.Graphics2D.BaseArc;
            if (arc != null)
                return GetDistance(System.Linq.Enumerable.Select(arc.Arc.Discretize(false, 64).Points, c => new Vector2(c)), false, point);
            var ellipse = baseObject as Brivelin.CyCore.Graphics2D.BaseEllipse;
            if (ellipse != null)
            {
                Ellipse3 e = ellipse.Ellipse;
                var points = new List<Vector2>();
                for (int i = 0; i < 64; i++)
                {
                    double a = 2 * Math.PI * i / 64, x = e.RadiusX * Math.Cos(a), y = e.RadiusY * Math.Sin(a);
                    points.Add(new Vector2(e.Center.x + x * Math.Cos(e.Rotation) - y * Math.Sin(e.Rotation), e.Center.y + x * Math.Sin(e.Rotation) + y * Math.Cos(e.Rotation)));
                }
                return GetDistance(points, true, point);
            }
            var position = baseObject as Brivelin.CyCore.Graphics2D.BasePoint;
            if (position != null)
                return point.GetDistanceTo(new Vector2(position.Position));
            var symbol = baseObject as Brivelin.CyCore.Graphics2D.BSymbol;
            if (symbol != null)
                return System.Linq.Enumerable.Aggregate(symbol.PlacedObjects(), double.PositiveInfinity, (distance, v2dObject) => Math.Min(distance, GetDistance(v2dObject, point)));
            return double.PositiveInfinity;
        }

        /// <summary>The distance of the point from a 2D object's lines (a point's or a text's from its position).</summary>
        private static double GetDistance(V2D.V2DObject v2dObject, Vector2 point)
        {
            var polygon = v2dObject as V2D.V2DPolygon;
            if (polygon != null)
                return System.Linq.Enumerable.Aggregate(polygon.Poly.Contours, double.PositiveInfinity, (distance, contour) => Math.Min(distance, GetDistance(contour.Points, contour.Closed, point)));
            var line = v2dObject as V2D.V2DLine;
            if (line != null)
                return GetDistance(new[] { line.Line.p1, line.Line.p2 }, false, point);
            var text = v2dObject as V2D.V2DText;
            if (text != null)
                return point.GetDistanceTo(text.Position);
            var marker = v2dObject as V2D.V2DPoint;
            return marker != null ? point.GetDistanceTo(marker.Point) : double.PositiveInfinity;
        }

        /// <summary>The distance of the point from a polyline (closed: back to its first point).</summary>
        private static double GetDistance(IEnumerable<Vector2> polyline, bool closed, Vector2 point)
        {
            var points = new List<Vector2>(polyline);
            double distance = points.Count == 1 ? point.GetDistanceTo(points[0]) : double.PositiveInfinity;
            int segments = closed && points.Count > 2 ? points.Count : points.Count - 1;
            for (int i = 0; i < segments; i++)
                distance = Math.Min(distance, Math.Abs(new Line2(points[i], points[(i + 1) % points.Count]).GetDistanceTo(point)));
            return distance;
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
            ViewControl.MouseDown += (sender, e) => { if (e.Button == MouseButtons.Right) ViewControl.ContextMenu = ObjectMenu(e.Location); };
        }

        /// <summary>
        /// The menu a right click shows where no tool runs: the tasks of the object under the pixel (it is selected;
        /// of the nearest objects, a child before its parent, as drawn over it), its own (ICustomTaskProvider) and
        /// those the handlers of AddingAdditionalTasks add; null where a tool runs or no object is there.
        /// </summary>
        public ContextMenu ObjectMenu(Point pixel)
        {
            if (!viewMan.Document.ToolStack.IsEmpty)
                return null;
            SelectionList hits = ObjectsAtPoint(DCtoWC(pixel));
            BaseObject baseObject = null;
            foreach (Selection hit in hits)
            {
                if (baseObject == null || (hit.Distance <= hits[0].Distance && hit.BaseObject.Parent == baseObject))
                    baseObject = hit.BaseObject;
            }
            if (baseObject == null)
                return null;
            viewMan.Document.Select(baseObject, false);
            var menu = new ContextMenu();
            var tasks = new Collections.CustomTaskList();
            var provider = baseObject as ICustomTaskProvider;
            if (provider != null)
                provider.AddCustomTasks(tasks);
            foreach (CustomTask task in tasks)
            {
                EventHandler onClick = task.OnClick;
                menu.MenuItems.Add(new MenuItem(task.Text, (sender, e) => onClick(baseObject, e), task.Shortcut));
            }
            OnAddingAdditionalTasks(baseObject, menu);
            return menu.MenuItems.Count > 0 ? menu : null;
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

        /// <summary>Snaps the point to the nearest corner or end point of the objects under it (see the detection form).</summary>
        public virtual bool Snap(Vector3 point, SnapInfo snapInfo)
        {
            return Snap(point, snapInfo, null);
        }

        /// <summary>
        /// Snaps the point to the nearest corner or end point (in plan) of the objects of the searched types under it, within
        /// <see cref="PickRadius"/> pixels: the point takes its x and y, the snap is added to the snap info. False where none is near.
        /// </summary>
        public bool Snap(Vector3 point, SnapInfo snapInfo, ObjectDetectionArgs detectionArgs)
        {
            double tolerance = PickRadius / PixelsPerUnit;
            Vector2 at = new Vector2(point);
            Vector2 best = null;
            double bestDistance = tolerance;
            foreach (IBaseObject candidate in ObjectsUnderCursor(point, detectionArgs))
                foreach (Vector2 corner in GetSnapPoints(candidate))
                {
                    double distance = at.GetDistanceTo(corner);
                    if (distance <= bestDistance)
                    {
                        best = corner;
                        bestDistance = distance;
                    }
                }
            if (best == null)
                return false;
            point.x = best.x;
            point.y = best.y;
            snapInfo.Add(new SnapData { Type = SnapData.SnapType.Point, SnapPointWC = new Vector3(point), SnapPoint = new Vector2(best) });
            return true;
        }

        /// <summary>Snaps the point to the objects of every type under it (see the detection form).</summary>
        public bool SnapOnObjects(Vector3 point, SnapInfo snapInfo)
        {
            return Snap(point, snapInfo, null);
        }

        /// <summary>The points of an object a point snaps to in plan: its outline's corners, a 2D object's end points, corners or centre.</summary>
        private static IEnumerable<Vector2> GetSnapPoints(IBaseObject baseObject)
        {
            Poly2 outline = GetPlanOutline(baseObject);
            if (outline != null)
                return outline.Points;
            var line = baseObject as Brivelin.CyCore.Graphics2D.BaseLine;
            if (line != null)
                return new[] { new Vector2(line.StartPoint), new Vector2(line.EndPoint) };
            var rect = baseObject as Brivelin.CyCore.Graphics2D.BaseRect;
            if (rect != null)
                return System.Linq.Enumerable.Select(rect.Corners, c => new Vector2(c));
            var poly = baseObject as Brivelin.CyCore.Graphics2D.BasePoly;
            if (poly != null)
                return System.Linq.Enumerable.Select(poly.Polygon.Points, c => new Vector2(c));
            var path = baseObject as Brivelin.CyCore.Graphics2D.BaseLinePath;
            if (path != null)
                return System.Linq.Enumerable.Select(path.Polygon.Points, c => new Vector2(c));
            var circle = baseObject as Brivelin.CyCore.Graphics2D.BaseCircle;
            if (circle != null)
                return new[] { new Vector2(circle.Circle.Center) };
            var position = baseObject as Brivelin.CyCore.Graphics2D.BasePoint;
            if (position != null)
                return new[] { new Vector2(position.Position) };
            return new Vector2[0];
        }

        /// <summary>Adds the objects under the point (<see cref="ObjectsAtPoint(Vector3)"/>, nearest first) to the list; true when there are any.</summary>
        public virtual bool SelectByPoint(Vector3 point, SelectionList selectedObjects)
        {
            SelectionList hits = ObjectsAtPoint(point);
            selectedObjects.AddRange(hits);
            return hits.Count > 0;
        }

        /// <summary>A mouse button released in the view.</summary>
        public virtual void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
        {
            // The stand-in's view hands the release to the tool stack with the click (OnViewClick): nothing is left to do here.
        }

        /// <summary>The view's window was closed.</summary>
        public virtual void OnClosed(object sender, EventArgs e)
        {
            // The stand-in's view map holds nothing besides its panel, which closes with the window.
        }

        /// <summary>The tool tip of the nearest object under the pixel (its name and type), or null where there is none.</summary>
        public virtual ObjectToolTipInfo GetToolTipInfoAtPoint(Point point)
        {
            SelectionList hits = ObjectsAtPoint(DCtoWC(point));
            if (hits.Count == 0)
                return null;
            BaseObject hit = hits[0].BaseObject;
            return new ObjectToolTipInfo(hit, string.IsNullOrEmpty(hit.Name) ? hit.ItemDescription : hit.Name + " (" + hit.ItemDescription + ")");
        }
    }
}
