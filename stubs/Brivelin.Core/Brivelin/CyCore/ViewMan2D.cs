// Stand-in for the program's missing core framework.
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>A plan (2D) view manager: its view maps and the 2D objects drawn of each base object.</summary>
    public class ViewMan2D : ViewMan, IEnumerable<IViewMap>
    {
        private readonly List<IViewMap> m_viewMaps = new List<IViewMap>();

        public ViewMan2D(Document document) : base(document)
        {
        }

        /// <summary>Drawing scale denominator (100 for 1:100).</summary>
        public double Scale { get; set; } = 100;

        /// <summary>The 2D objects of each base object, as the view inserted them (drawing them is the engine's work).</summary>
        public List<BaseObjectV2DObjectListPair> ObjectV2DDictionary { get; } = new List<BaseObjectV2DObjectListPair>();

        /// <summary>A plan view manager's views are 2D view maps.</summary>
        protected override IViewMap NewViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            return new ViewMap2D(view, this);
        }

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

        public IEnumerator<IViewMap> GetEnumerator()
        {
            return m_viewMaps.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>How the view represents 3D objects.</summary>
        public RepresentationFlags RepresentationFlags { get; set; } = RepresentationFlags.Contour3DObjects;
    }
}
