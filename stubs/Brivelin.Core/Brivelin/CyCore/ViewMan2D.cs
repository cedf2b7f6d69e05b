// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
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
    [Serializable]
    public class ViewMan2D : ViewManGeo, IEnumerable<IViewMap>
    {
        [NonSerialized]
        private List<IViewMap> m_viewMaps = new List<IViewMap>();

        public ViewMan2D(Document document) : base(document)
        {
        }

        public IEnumerator<IViewMap> GetEnumerator()
        {
            return m_viewMaps.GetEnumerator();
        }

        protected override IViewMap NewViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            ViewMap2D viewMap = new ViewMap2D(view, this);
            m_viewMaps.Add(viewMap);
            return viewMap;
        }

        /// <summary>The view map no longer shows this view manager.</summary>
        public override void Remove(IViewMap viewMap)
        {
            base.Remove(viewMap);
            m_viewMaps.Remove(viewMap);
        }

        /// <summary>Drawing scale denominator (100 for 1:100).</summary>
        public double Scale { get; set; } = 100;

        /// <summary>Whether objects drawn in this view belong to the view only (not to the model).</summary>
        public bool PrefersViewSpecific { get; set; }

        /// <summary>The view of the first view map, or null.</summary>
        public IView View
        {
            get { return m_viewMaps.Count > 0 ? m_viewMaps[0].View : null; }
        }

        /// <summary>The view maps of the manager as a list.</summary>
        public static explicit operator ViewMapCollList(ViewMan2D viewMan)
        {
            var list = new ViewMapCollList();
            list.AddRange(viewMan.m_viewMaps);
            return list;
        }

        /// <summary>Inserts a line of the object, seen from the top.</summary>
        public void InsertLineSegment(BaseObject baseObject, Vector3 p1, Vector3 p2, LineProperties lineProps, V2DObjectBehaviorFlags flags, int priority)
        {
            InsertV2DObject(baseObject, new V2DLine(new Line2(p1, p2), lineProps));
        }

        /// <summary>Inserts a polygon of the object, seen from the top.</summary>
        public void InsertPoly3(BaseObject baseObject, Poly3 poly, LineProperties lineProps, HatchFillProperties fillProps, V2DObjectBehaviorFlags flags, int priority)
        {
            InsertV2DObject(baseObject, new V2DPolygon(new Poly2(poly, Util.AxisType.Z), fillProps, lineProps, flags));
        }

        /// <summary>Inserts each contour of a polygon with holes of the object, seen from the top.</summary>
        public void InsertPoly3Ex(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, HatchFillProperties fillProps, V2DObjectBehaviorFlags flags, int priority)
        {
            foreach (Poly3 contour in poly.Contours)
            {
                InsertPoly3(baseObject, contour, lineProps, fillProps, flags, priority);
            }
        }

        /// <summary>Inserts a line of the object, seen from the top, at the object's drawing priority.</summary>
        public void InsertLineSegment(BaseObject baseObject, Vector3 p1, Vector3 p2, LineProperties lineProps, V2DObjectBehaviorFlags flags)
        {
            InsertLineSegment(baseObject, p1, p2, lineProps, flags, baseObject.DrawingPriority);
        }

        /// <summary>Inserts each contour of a polygon with holes of the object, seen from the top, at the object's drawing priority.</summary>
        public void InsertPoly3Ex(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, HatchFillProperties fillProps, V2DObjectBehaviorFlags flags)
        {
            InsertPoly3Ex(baseObject, poly, lineProps, fillProps, flags, baseObject.DrawingPriority);
        }

        /// <summary>Inserts a line of the object given in the view's plane.</summary>
        public void InsertLineSegment(BaseObject baseObject, Vector2 p1, Vector2 p2, LineProperties lineProps, V2DObjectBehaviorFlags flags)
        {
            InsertV2DObject(baseObject, new V2DLine(new Line2(p1, p2), lineProps));
        }

        public void InsertPoly3(BaseObject baseObject, Poly3 poly, LineProperties lineProps, HatchFillProperties fillProps, V2DObjectBehaviorFlags flags)
        {
            InsertPoly3(baseObject, poly, lineProps, fillProps, flags, baseObject.DrawingPriority);
        }

        /// <summary>Inserts a polygon of the object given in the view's plane.</summary>
        public void InsertPoly2(BaseObject baseObject, Poly2 poly, LineProperties lineProps, HatchFillProperties fillProps, V2DObjectBehaviorFlags flags)
        {
            InsertV2DObject(baseObject, new V2DPolygon(new Poly2(poly), fillProps, lineProps, flags));
        }

        /// <summary>Inserts the text of the text properties at the point.</summary>
        public void InsertText(BaseObject baseObject, Vector3 position, Brivelin.CyCore.Text.TextProperties text, double height, double width, V2DObjectBehaviorFlags flags)
        {
            InsertText(baseObject, position, text.Text, text.Font, width, height, text.TextData, flags, baseObject.DrawingPriority);
        }

        /// <summary>Inserts a text of the object at the point.</summary>
        public void InsertText(BaseObject baseObject, Vector3 position, string text, System.Drawing.Font font, double width, double height,
                               TextData textData, V2DObjectBehaviorFlags flags, int priority)
        {
            InsertV2DObject(baseObject, new V2DText(text, new Vector2(position.x, position.y), font));
        }

        /// <summary>The drawing objects that represent each object of the model in this view.</summary>
        /// <summary>The 2D objects of each base object, as the view inserted them (drawing them is the engine's work).</summary>
        [field: NonSerialized]
        public BaseObjectV2DObjectListDictionary ObjectV2DDictionary { get; private set; } = new BaseObjectV2DObjectListDictionary();

        public IViewMap this[int index]
        {
            get { return m_viewMaps[index]; }
        }

        public void Add(IViewMap viewMap)
        {
            m_viewMaps.Add(viewMap);
        }

        /// <summary>A view manager of the same document, scale and visibilities, without view maps.</summary>
        public override object Clone()
        {
            ViewMan2D clone = new ViewMan2D(Document) { Scale = Scale, RepresentationFlags = RepresentationFlags };
            clone.ViewVisibilities.ExcludedFoils.AddRange(ViewVisibilities.ExcludedFoils);
            clone.ViewVisibilities.ExcludedBaseObjectTypes.AddRange(ViewVisibilities.ExcludedBaseObjectTypes);
            clone.ObjectV2DDictionary.AddRange(ObjectV2DDictionary);
            return clone;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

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

        public Line3 ViewManCtoWC(Line3 line)
        {
            return new Line3(ViewManCtoWC(line.p1), ViewManCtoWC(line.p2));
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

        /// <summary>The plane the view looks at (the XY plane for a plan).</summary>
        public Plane ViewPlane { get; set; } = Plane.planeXY;

        /// <summary>A point in the view's own coordinates in model coordinates.</summary>
        public virtual Vector3 ViewManCtoWC(Vector3 point)
        {
            return new Vector3(point);
        }

        /// <summary>The 2D representations inserted into the view, with the objects they show.</summary>
        [field: NonSerialized]
        public System.Collections.Generic.List<Tuple<BaseObject, V2DObject>> V2DObjects { get; private set; } = new System.Collections.Generic.List<Tuple<BaseObject, V2DObject>>();

        /// <summary>A view manager read from a file has no view maps nor 2D representations yet.</summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            m_viewMaps = new List<IViewMap>();
            ObjectV2DDictionary = new BaseObjectV2DObjectListDictionary();
            V2DObjects = new System.Collections.Generic.List<Tuple<BaseObject, V2DObject>>();
        }

        /// <summary>Inserts each object of the list for the base object.</summary>
        public void InsertV2DObjectList(BaseObject baseObject, V2DObjectList v2dObjects)
        {
            foreach (V2DObject v2dObject in v2dObjects)
                InsertV2DObject(baseObject, v2dObject);
        }

        public void InsertV2DObject(BaseObject baseObject, V2DObject v2dObject)
        {
            V2DObjects.Add(Tuple.Create(baseObject, v2dObject));
            if (v2dObject.Owner == null)
                v2dObject.Owner = baseObject;
            foreach (BaseObjectV2DObjectListPair pair in ObjectV2DDictionary)
            {
                if (pair.Key == baseObject)
                {
                    pair.Value.Add(v2dObject);
                    return;
                }
            }
            ObjectV2DDictionary.Add(new BaseObjectV2DObjectListPair(baseObject, new V2DObjectList { v2dObject }));
        }

        /// <summary>Inserts anew the 2D representation of each object that the view shows (not those of foils switched off or hidden in the view, nor of hidden types).</summary>
        public override void InsertAllObjects()
        {
            V2DObjects.Clear();
            ObjectV2DDictionary.Clear();
            InsertObjects(Document.DocumentGroup);
            InsertObjects(Document.FoilShell);
        }

        private void InsertObjects(IBaseObject parent)
        {
            foreach (IBaseObject child in parent.BaseObjectList)
            {
                BFoil foil = child as BFoil;
                if (foil != null && (!foil.IsVisible || ViewVisibilities.ExcludedFoils.Contains(foil)))
                    continue;
                // A tree element that its foil's list holds is drawn from there.
                if (!(parent is BFoil) && child is BaseObject && ((BaseObject)child).KeptInFoil || parent == Document.DocumentGroup && child is BFoil && child.Parent != parent)
                    continue;
                BaseObject baseObject = child as BaseObject;
                if (baseObject != null && !ViewVisibilities.ExcludedBaseObjectTypes.Contains(baseObject.GetType()))
                    baseObject.Insert2DRep(this);
                InsertObjects(child);
            }
        }

        /// <summary>Takes out the 2D representations of the object.</summary>
        public void RemoveV2DObjects(BaseObject baseObject)
        {
            V2DObjects.RemoveAll(entry => entry.Item1 == baseObject);
            ObjectV2DDictionary.Remove(baseObject);
        }
    }
}
