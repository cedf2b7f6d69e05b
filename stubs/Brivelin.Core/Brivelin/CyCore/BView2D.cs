// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>The foil of a 2D view, with the view's properties.</summary>
    [Serializable]
    public class BView2D : BView
    {
        public BView2D(IView view, Document doc, string name, WorkingPlane workingPlane)
            : this(view, doc, name, workingPlane, null)
        {
        }

        public BView2D(IView view, Document doc, string name, WorkingPlane workingPlane, IList propsList)
            : base(doc, name)
        {
            this.view = view;
            WorkingPlane = workingPlane;
            if (propsList != null)
                foreach (BaseProperties properties in propsList)
                    Properties.Add(properties);
        }

        public BView2D(BView2D source)
            : base(source.Document, source.Name)
        {
            view = source.view;
            WorkingPlane = source.WorkingPlane;
            foreach (BaseProperties properties in source.Properties)
                Properties.Add(properties);
        }

        protected BView2D(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The properties of the view (its scale ...).</summary>
        public Views.View2DProperties ViewProps
        {
            get { return Properties.GetTypedObject(typeof(Views.View2DProperties)) as Views.View2DProperties; }
        }

    }
}
