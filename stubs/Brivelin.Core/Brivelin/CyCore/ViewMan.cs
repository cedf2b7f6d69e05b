// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.ViewVisibilities;

namespace Brivelin.CyCore
{
    /// <summary>What a view shows of its document; the 2D and 3D kinds create their view maps. A document keeps its view managers (not their view maps).</summary>
    [Serializable]
    public abstract class ViewMan
    {
        /// <summary>What a tool switches off in the view managers while it changes the document.</summary>
        public static ViewManEnableToggleFlags DefaultViewManUpdateFlags
        {
            get { return ViewManEnableToggleFlags.All; }
        }

        protected ViewMan(Document document)
        {
            Document = document;
        }

        [field: NonSerialized]
        public Document Document { get; internal set; }

        /// <summary>The document, under the name the document tree uses.</summary>
        public Document ViewManDoc
        {
            get { return Document; }
        }

        protected Guid viewManGuid = Guid.NewGuid();

        public Guid ViewManGuid
        {
            get { return viewManGuid; }
        }

        /// <summary>A frozen view manager keeps what it shows until it is unfrozen.</summary>
        public bool IsFrozen { get; private set; }

        public virtual void Freeze()
        {
            IsFrozen = true;
        }

        public virtual void UnFreeze()
        {
            IsFrozen = false;
        }

        /// <summary>A disabled view manager does not follow changes of the model until it is enabled.</summary>
        public bool IsEnabled { get; private set; } = true;

        public void Disable(bool redraw)
        {
            IsEnabled = false;
        }

        public void Enable(bool redraw)
        {
            IsEnabled = true;
            if (redraw)
            {
                AdjustVisibility();
            }
        }

        /// <summary>Whether the view map shows this view manager.</summary>
        public bool Contains(IViewMap viewMap)
        {
            return viewMap != null && viewMap.ViewMan == this;
        }

        /// <summary>The foils this view hides.</summary>
        public ViewVisibility ViewVisibilities { get; } = new ViewVisibility();

        /// <summary>The window of the view map being created (for view maps built by CreateViewMap(IView)).</summary>
        [field: NonSerialized]
        internal System.Windows.Forms.Form PendingViewForm { get; private set; }

        /// <summary>The view map of the view that shows this view manager; set when the view creates it.</summary>
        [field: NonSerialized]
        public IViewMap ViewMap { get; private set; }

        /// <summary>Creates the view map (the panel and its mapping) for a view window.</summary>
        public IViewMap CreateViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            PendingViewForm = viewForm;
            ViewMap = CreateViewMap(view);
            PendingViewForm = null;
            return ViewMap;
        }

        /// <summary>Creates the view map for a view; the kinds of view manager create their own kind.</summary>
        public virtual IViewMap CreateViewMap(IView view)
        {
            return NewViewMap(view, PendingViewForm);
        }

        /// <summary>The view map no longer shows this view manager.</summary>
        public virtual void Remove(IViewMap viewMap)
        {
            if (ViewMap == viewMap)
            {
                ViewMap = null;
            }
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>How an object's area is filled in this view; null for the object's own fill.</summary>
        public virtual HatchFillProperties GetFillProperties(BaseObject baseObject)
        {
            return null;
        }

        /// <summary>Brings the view in line with the visibilities: shows the view anew.</summary>
        public void AdjustVisibility()
        {
            if (ViewMap != null)
                ViewMap.UpdateView();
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
