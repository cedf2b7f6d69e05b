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
        private Brivelin.CyCore.Collections.TypedObjectList m_properties = new Brivelin.CyCore.Collections.TypedObjectList();

        public BView()
        {
        }

        public BView(Document document, string name) : base(document, name)
        {
        }

        protected BView(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_properties = new Brivelin.CyCore.Collections.TypedObjectList((System.Collections.ArrayList)info.GetValue("Properties", typeof(System.Collections.ArrayList)));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Properties", new System.Collections.ArrayList(m_properties));
        }

        /// <summary>The view's properties (View2DProperties and the kinds derived from it).</summary>
        public Brivelin.CyCore.Collections.TypedObjectList Properties
        {
            get { return m_properties; }
        }

        /// <summary>The view this foil belongs to; set when the view shows it.</summary>
        public IView View
        {
            get { return view; }
            set { view = value; }
        }

        /// <summary>The view's own name (without the document's name).</summary>
        public string ViewName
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
