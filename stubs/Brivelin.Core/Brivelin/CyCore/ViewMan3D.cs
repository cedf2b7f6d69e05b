// Stand-in for the program's missing core framework.
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC.Elements.Roof;using System;

namespace Brivelin.CyCore
{
    /// <summary>A 3D view manager.</summary>
    [System.Serializable]
    public class ViewMan3D : ViewManGeo
    {
        public ViewMan3D(Document document) : base(document)
        {
        }

        protected override IViewMap NewViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            return new ViewMap3D(view, this, viewForm);
        }

		/// <summary>Shows the scene node for the object in the views (drawing it needs the CAD engine).</summary>
		public virtual void InsertVisualizationObject(BaseObject baseObject, ISceneNode node)
		{
		}

        /// <summary>The scene node that a cursor shows for the object: its element's 3D node, else none.</summary>
        public virtual Brivelin.CyVisu.Public.ISceneNode GetCursoringObject(BaseObject baseObject)
        {
            var element = baseObject as Brivelin.CyAEC.Elements.AECElement;
            return element != null ? element.CreateVisualizationObject() : null;
        }
	}
}
