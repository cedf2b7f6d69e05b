// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath.Geo2D;
namespace Brivelin.CyCore
{
    /// <summary>A plan (2D) view manager.</summary>
    public class ViewMan2D : ViewMan
    {
        public ViewMan2D(Document document) : base(document)
        {
        }

        /// <summary>The view maps that show this view manager (the stand-in has at most one).</summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            if (ViewMap != null)
                yield return ViewMap;
        }

        protected override IViewMap NewViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            return new ViewMap2D(view, this);
        }

        /// <summary>Drawing scale denominator (100 for 1:100).</summary>
        public double Scale { get; set; } = 100;

		public virtual void InsertPoly3Ex(AECRoofSurface baseRoofSurface, Poly3Ex poly3Ex, LineProperties lineProps, HatchFillProperties fillProps, object value)
		{
		}

		public virtual void InsertLineSegment(AECElement baseBeamArea, Vector3 vector3, Vector3 vector32, LineProperties prop, object value)
		{
		}

		public virtual void InsertPoly3Ex(BaseDormer baseDormerShape, Poly3Ex poly3Ex, LineProperties lineProperties, HatchFillProperties hatchFillProperties, dynamic tRANSPARENT)
		{
		}

		public virtual void InsertPoly3Ex(AECElement baseBeamArea, Poly3Ex outlinePoly, LineProperties lineProperties, HatchFillProperties hatchFillProperties, dynamic dynamic)
		{
		}

		public virtual void InsertPoly3Ex(BaseRoof baseRoofShape, Poly3Ex poly3Ex, LineProperties lineProperties, HatchFillProperties hatchFillProperties, dynamic eAll)
		{
		}
        /// <summary>Whether objects drawn in this view belong to the view only (not to the model).</summary>
        public bool PrefersViewSpecific { get; set; }

        /// <summary>The drawing objects that represent each object of the model in this view.</summary>
        public System.Collections.Generic.Dictionary<BaseObject, Brivelin.CyCore.V2D.V2DObjectList> ObjectV2DDictionary { get; }
            = new System.Collections.Generic.Dictionary<BaseObject, Brivelin.CyCore.V2D.V2DObjectList>();

        /// <summary>The view's plane in the world: a plan view looks down the z axis, so the identity.</summary>
        public Matrix34 Transform { get; } = new Matrix34();

        /// <summary>A world point in the view plane's coordinates (z: the height above the plane).</summary>
        public Vector3 WCtoViewManC(Vector3 point)
        {
            return Matrix34.Invert(Transform).MultPoint(point);
        }

        public Poly3 WCtoViewManC(Poly3 poly)
        {
            Poly3 result = new Poly3();
            foreach (Vector3 point in poly.Points)
                result.Points.Add(WCtoViewManC(point));
            result.Closed = poly.Closed;
            return result;
        }

        public Line3 WCtoViewManC(Line3 line)
        {
            return new Line3(WCtoViewManC(line.p1), WCtoViewManC(line.p2));
        }

        public Poly3 ViewManCtoWC(Poly3 poly)
        {
            Poly3 result = new Poly3();
            foreach (Vector3 point in poly.Points)
                result.Points.Add(Transform.MultPoint(point));
            result.Closed = poly.Closed;
            return result;
        }

        /// <summary>A point of the view plane in world coordinates.</summary>
        public Vector3 ViewManCtoWC(Vector2 point)
        {
            return Transform.MultPoint(new Vector3(point.x, point.y, 0.0));
        }

        public Line3 ViewManCtoWC(Line2 line)
        {
            return new Line3(ViewManCtoWC(line.p1), ViewManCtoWC(line.p2));
        }

        public Poly3 ViewManCtoWC(Poly2 poly)
        {
            Poly3 result = new Poly3();
            foreach (Vector2 point in poly.Points)
                result.Points.Add(ViewManCtoWC(point));
            result.Closed = poly.Closed;
            return result;
        }

        /// <summary>How the view represents 3D objects.</summary>
        public RepresentationFlags RepresentationFlags { get; set; } = RepresentationFlags.Contour3DObjects;
    }
}
