using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Common.Tools
{
    /// <summary>
    /// Base of the 3D input tools: the points of the current step (P1 to P3, the target point
    /// under the cursor), a reference plane the points lie on, the roof surfaces of the document
    /// buffered as polygons and the one under the cursor, and the cursor that draws all of it.
    /// </summary>
    public class CadTool3dUniversal : Tool
    {
        protected PlanePN referencePlane;
        protected Vector3 targetPoint = new Vector3();
        private Vector3 p1 = new Vector3();
        private Vector3 p2 = new Vector3();
        private Vector3 p3 = new Vector3();
        protected Line3 refEdge = new Line3();
        private Poly3 poly = new Poly3();
        private Line3List axisList = new Line3List();
        private Poly3 currRoofSurface;
        private List<RepRoofSurface> globalRoofSurfacesRep;
        private Color cursorLineColor = Color.Black;
        private int cursorLineWidth = 1;
        private Cursor3dUniversal universalCursor3D;

        public CadTool3dUniversal(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode, ToolPolygon.PolyType polyType)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            universalCursor3D = new Cursor3dUniversal(this);
            if (this.cursor == null)
                this.cursor = universalCursor3D;
        }

        /// <summary>
        /// The cursor that draws the tool's points, bars and surfaces.
        /// </summary>
        public Cursor3dUniversal UniversalCursor3D
        {
            get { return universalCursor3D; }
        }

        public PlanePN Referenceplane
        {
            get { return referencePlane; }
        }

        /// <summary>
        /// The matrix from the reference plane's coordinates (u, v, height) to the world; the
        /// identity while no plane is set.
        /// </summary>
        public Matrix34 ReferenceplaneMatrix
        {
            get
            {
                if (referencePlane == null)
                    return new Matrix34();
                return PlaneMatrix(referencePlane.Point, referencePlane.Normal);
            }
        }

        /// <summary>
        /// A basis with its origin at the point and its z axis along the normal.
        /// </summary>
        private static Matrix34 PlaneMatrix(Vector3 origin, Vector3 normal)
        {
            Vector3 z = new Vector3(normal);
            z.Normalize();
            Vector3 helper = System.Math.Abs(z.z) < 0.9 ? new Vector3(0, 0, 1) : new Vector3(1, 0, 0);
            Vector3 x = helper.CrossProduct(z);
            x.Normalize();
            Vector3 y = z.CrossProduct(x);
            return new Matrix34(x.x, x.y, x.z, y.x, y.y, y.z, z.x, z.y, z.z, origin.x, origin.y, origin.z);
        }

        /// <summary>
        /// The matrix from the world to the reference plane's coordinates.
        /// </summary>
        public Matrix34 ReferenceplaneMatrixInvers
        {
            get { return ReferenceplaneMatrix.Inverted(); }
        }

        /// <summary>
        /// Width of the cross section of the bars the tool draws; a tool that draws no bars has none (0).
        /// </summary>
        public virtual double CrossSectionWidth
        {
            get { return 0.0; }
        }

        /// <summary>
        /// Height of the cross section of the bars the tool draws; a tool that draws no bars has none (0).
        /// </summary>
        public virtual double CrossSectionHeight
        {
            get { return 0.0; }
        }

        /// <summary>
        /// The basis of a bar along the axis: origin at the axis' start, x along the axis.
        /// </summary>
        public Matrix34 GetBarMatrix(Line3 axis)
        {
            Vector3 dir = axis.GetDirection(true);
            return PlaneMatrix(axis.p1, dir);
        }

        /// <summary>
        /// Whether the element under the cursor is one the tool works on; every roof surface here.
        /// </summary>
        public virtual bool IsElementTypOK()
        {
            return CurrRoofSurface != null;
        }

        /// <summary>
        /// The snap radius in world units.
        /// </summary>
        public double GetWourldSnapRadius()
        {
            return 0.1;
        }

        /// <summary>
        /// The edge the cursor snapped to; null where the snap was on no edge.
        /// </summary>
        public Line3 GetSnapEdge(Brivelin.CyCore.SnapInfo snapInfo)
        {
            if (snapInfo == null)
                return null;
            foreach (Brivelin.CyCore.SnapData data in snapInfo)
            {
                if (data.SnapLine != null)
                    return new Line3(data.SnapLine);
            }
            return null;
        }

        /// <summary>
        /// Takes the current point of the view as the target point.
        /// </summary>
        protected void SetTargetPoint(IViewMapGeo viewMap)
        {
            if (CurrentPoint != null)
                targetPoint = new Vector3(CurrentPoint);
        }

        /// <summary>
        /// The undo text of the tool.
        /// </summary>
        public string UndoTextRef
        {
            get { return undoText; }
        }

        /// <summary>
        /// Sets the reference plane through the point: the plane of the roof surface under it,
        /// else the horizontal plane at the point's height.
        /// </summary>
        public void SetReferencePlane(Vector3 point)
        {
            FindRoofSurfaceAt(point);
            if (currRoofSurface != null && currRoofSurface.PointCount > 2)
            {
                Vector3 normal = (currRoofSurface.Points[1] - currRoofSurface.Points[0]).CrossProduct(currRoofSurface.Points[2] - currRoofSurface.Points[0]);
                normal.Normalize();
                referencePlane = new PlanePN(new Vector3(currRoofSurface.Points[0]), normal);
            }
            else
            {
                referencePlane = new PlanePN(new Vector3(point), new Vector3(0, 0, 1));
            }
        }

        public Vector3 TargetPoint
        {
            get { return targetPoint; }
        }

        public Vector3 P1
        {
            get { return p1; }
            set { p1 = value; }
        }

        public Vector3 P2
        {
            get { return p2; }
            set { p2 = value; }
        }

        public Vector3 P3
        {
            get { return p3; }
            set { p3 = value; }
        }

        /// <summary>
        /// The edge the tool measures from (a roof surface's edge for the verge tool).
        /// </summary>
        public Line3 RefEdge
        {
            get { return refEdge; }
            set { refEdge = value; }
        }

        /// <summary>
        /// The points clicked so far as a polygon.
        /// </summary>
        public Poly3 Poly
        {
            get { return poly; }
        }

        /// <summary>
        /// Axes of the bars the tool is about to create.
        /// </summary>
        public Line3List AxisList
        {
            get { return axisList; }
        }

        public Color CursorLineColor
        {
            get { return cursorLineColor; }
            set { cursorLineColor = value; }
        }

        public int CursorLineWidth
        {
            get { return cursorLineWidth; }
            set { cursorLineWidth = value; }
        }

        /// <summary>
        /// The buffered roof surface under the last point, tagged with its BaseRoofSurface; null
        /// where there is none.
        /// </summary>
        public Poly3 CurrRoofSurface
        {
            get { return currRoofSurface; }
        }

        /// <summary>
        /// The roof surfaces of the document, buffered by CreateRoofSufaceBuffer.
        /// </summary>
        public List<RepRoofSurface> GlobalRoofSurfacesRep
        {
            get { return globalRoofSurfacesRep; }
        }

        /// <summary>
        /// Buffers the polygons of all roof surfaces of the document (with all set, of every foil,
        /// else of the tool's foil only).
        /// </summary>
        protected void CreateRoofSufaceBuffer(bool all)
        {
            globalRoofSurfacesRep = new List<RepRoofSurface>();
            if (document == null)
                return;
            foreach (IBaseObject obj in all || foil == null ? AllObjects(document) : document.GetAllObjects(foil))
            {
                BaseRoofSurface surface = obj as BaseRoofSurface;
                if (surface != null && surface.RoofSurface != null && surface.RoofSurface.PointCount > 2)
                {
                    Poly3 p = new Poly3(surface.RoofSurface);
                    p.Tag = surface;
                    globalRoofSurfacesRep.Add(new RepRoofSurface(p));
                }
            }
        }

        /// <summary>
        /// The objects of the document: its tree and its foils.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IBaseObject> AllObjects(Document doc)
        {
            foreach (IBaseObject root in new IBaseObject[] { doc.DocumentGroup, doc.FoilShell })
                foreach (IBaseObject obj in doc.GetAllObjects(root))
                    yield return obj;
        }

        /// <summary>
        /// Makes the buffered roof surface that holds the point in plan the current one.
        /// </summary>
        protected void FindRoofSurfaceAt(Vector3 point)
        {
            if (globalRoofSurfacesRep == null)
                CreateRoofSufaceBuffer(true);
            currRoofSurface = null;
            foreach (RepRoofSurface r in globalRoofSurfacesRep)
            {
                if (r.roofSurface.IsPointInside(point))
                {
                    currRoofSurface = r.roofSurface;
                    break;
                }
            }
        }

        /// <summary>
        /// As the pointer moves: the point under it is the target point and the roof surface under it the current one.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            if (CurrentPoint != null)
            {
                targetPoint = new Vector3(CurrentPoint);
                FindRoofSurfaceAt(CurrentPoint);
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            targetPoint = new Vector3(point);
            poly.Points.Add(new Vector3(point));
            count++;
            FindRoofSurfaceAt(point);
            return Tool.Result.NONE;
        }

        /// <summary>
        /// The foot of the perpendicular from point onto the line through a and b.
        /// </summary>
        public static Vector3 PerpendicularPoint(Vector3 a, Vector3 b, Vector3 point)
        {
            Vector3 dir = b - a;
            double len2 = dir.x * dir.x + dir.y * dir.y + dir.z * dir.z;
            if (len2 < 1e-12)
                return new Vector3(a);
            Vector3 ap = point - a;
            double t = (ap.x * dir.x + ap.y * dir.y + ap.z * dir.z) / len2;
            return new Vector3(a.x + dir.x * t, a.y + dir.y * t, a.z + dir.z * t);
        }

        /// <summary>
        /// Takes the selection off the objects and clears the list.
        /// </summary>
        public static void DeSelectObjects(bool updateScreen, Document doc, Brivelin.CyCore.Collections.BaseObjectCollList selectedObjects)
        {
            foreach (BaseObject obj in selectedObjects)
                obj.IsSelected = false;
            if (updateScreen && doc != null)
                doc.UpdateAllViews(ViewUpdateReason.FOIL_CONTENT, null);
        }

        /// <summary>
        /// The distance the user may type for the current step; false when the step takes none.
        /// </summary>
        public virtual bool GetDistance(out double dis)
        {
            dis = 0;
            return false;
        }

        /// <summary>
        /// Takes a typed distance for the current step; false when the step takes none.
        /// </summary>
        public virtual bool SetDistance(double dis)
        {
            return false;
        }

        /// <summary>
        /// The context menu's cancel entry: the tool ends aborted.
        /// </summary>
        public virtual void Menu_CancelClick(object sender, System.EventArgs e)
        {
            if (document != null && document.ToolStack.Peek() == this)
            {
                Finish(true);
                document.ToolStack.Pop();
            }
        }
    }
}
