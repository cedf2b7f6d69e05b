// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>A plan (2D) view manager.</summary>
    public class ViewMan2D : ViewManGeo
    {
        public ViewMan2D(Document document) : base(document)
        {
        }

        protected override IViewMap NewViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            return new ViewMap2D(view, this);
        }

        /// <summary>Drawing scale denominator (100 for 1:100).</summary>
        public double Scale { get; set; } = 100;

        /// <summary>How the view represents 3D objects.</summary>
        public RepresentationFlags RepresentationFlags { get; set; } = RepresentationFlags.Contour3DObjects;

        /// <summary>The plane the view looks at (the XY plane for a plan).</summary>
        public Plane ViewPlane { get; set; } = Plane.planeXY;

        /// <summary>A model point in the view's own coordinates (those of the plan: the same for a top view).</summary>
        public virtual Vector3 WCtoViewManC(Vector3 point)
        {
            return new Vector3(point);
        }

        /// <summary>A point in the view's own coordinates in model coordinates.</summary>
        public virtual Vector3 ViewManCtoWC(Vector3 point)
        {
            return new Vector3(point);
        }

        /// <summary>The 2D representations inserted into the view, with the objects they show.</summary>
        public System.Collections.Generic.List<Tuple<BaseObject, V2DObject>> V2DObjects { get; } = new System.Collections.Generic.List<Tuple<BaseObject, V2DObject>>();

        public void InsertV2DObject(BaseObject baseObject, V2DObject v2dObject)
        {
            V2DObjects.Add(Tuple.Create(baseObject, v2dObject));
        }

        /// <summary>Takes out the 2D representations of the object.</summary>
        public void RemoveV2DObjects(BaseObject baseObject)
        {
            V2DObjects.RemoveAll(entry => entry.Item1 == baseObject);
        }
    }
}
