// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>What a view shows of its document; the 2D and 3D kinds create their view maps.</summary>
    public abstract class ViewMan
    {
        protected ViewMan(Document document)
        {
            Document = document;
        }

        public Document Document { get; }

        /// <summary>The view map of the view that shows this view manager; set when the view creates it.</summary>
        public IViewMap ViewMap { get; private set; }

        /// <summary>Creates the view map (the panel and its mapping) for a view window.</summary>
        public IViewMap CreateViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            ViewMap = NewViewMap(view, viewForm);
            return ViewMap;
        }

        protected virtual IViewMap NewViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            return new ViewMap(view, this, viewForm);
        }

        /// <summary>Puts the document's objects into the view's representation; drawing them needs the CAD engine, so nothing is built here.</summary>
        public virtual void InsertAllObjects()
        {
        }
    }
}
