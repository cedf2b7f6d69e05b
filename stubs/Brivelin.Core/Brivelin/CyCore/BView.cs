// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>The foil that belongs to a view (what the view shows of the model and its own drawing).</summary>
    [Serializable]
    public class BView : BFoil
    {
        [NonSerialized] protected IView view;
        protected Guid viewGuid;

        public BView()
        {
        }

        public BView(Document document, string name) : base(document, name)
        {
        }

        /// <summary>The foil of the view, drawing in the working plane.</summary>
        public BView(IView view, Document document, string name, WorkingPlane workingPlane) : base(document, name)
        {
            SetView(view);
            WorkingPlane = workingPlane;
        }

        public BView(BView source) : base(source)
        {
            view = source.view;
            viewGuid = source.viewGuid;
        }

        protected BView(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            viewGuid = (Guid)info.GetValue("ViewGuid", typeof(Guid));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ViewGuid", viewGuid);
        }

        /// <summary>The view this foil belongs to; set when the view shows it.</summary>
        public IView View
        {
            get { return view; }
            set { SetView(value); }
        }

        public void SetView(IView view)
        {
            this.view = view;
            if (view != null)
            {
                viewGuid = view.ViewGuid;
            }
        }

        /// <summary>Whether the foil's objects are shown by the view manager.</summary>
        public virtual bool IsVisibleIn(ViewMan viewMan)
        {
            return view != null && view.ViewMap != null && view.ViewMap.ViewMan == viewMan;
        }

        /// <summary>Adds an object to the foil.</summary>
        public override void AddBaseObject(BaseObject baseObject)
        {
            baseObject.Document = Document;
            baseObjectList.Add(baseObject);
        }

        /// <summary>The view's own name (without the document's name).</summary>
        public virtual string ViewName
        {
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>The image the document tree shows for the view; the stand-in draws none.</summary>
        public virtual Image CreateTreeImage()
        {
            return new Bitmap(16, 16);
        }
    }
}
