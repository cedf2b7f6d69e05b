// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Views
{
    /// <summary>The properties of a 2D view: its name, scale and whether it is a section.</summary>
    [Serializable]
    public class View2DProperties : BaseProperties, ISerializable, ICloneable
    {
        public View2DProperties(bool isSectionView)
        {
            IsSectionView = isSectionView;
            Scale = 100;
        }

        public View2DProperties(View2DProperties source)
        {
            ObjectName = source.ObjectName;
            IsSectionView = source.IsSectionView;
            Scale = source.Scale;
        }

        protected View2DProperties(SerializationInfo info, StreamingContext context)
        {
            ObjectName = info.GetString("ObjectName");
            IsSectionView = info.GetBoolean("IsSectionView");
            Scale = info.GetDouble("Scale");
        }

        public bool IsSectionView { get; set; }

        public bool SectionView
        {
            get { return IsSectionView; }
            set { IsSectionView = value; }
        }

        public bool Exact3DObjects { get; set; }

        public bool Contour3DObjects { get; set; }

        public bool SectionHiddenLine { get; set; }

        /// <summary>The lines of the cut of a section view.</summary>
        public Brivelin.CyGUI.Drawing.LineProperties ClipLineProps { get; set; }

        /// <summary>The fill of the cut of a section view.</summary>
        public Brivelin.CyCore.Hatchures.HatchFillProperties ClipFillProps { get; set; }

        public double Scale { get; set; }

        public override object Clone()
        {
            return new View2DProperties(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ObjectName", ObjectName);
            info.AddValue("IsSectionView", IsSectionView);
            info.AddValue("Scale", Scale);
        }
    }
}
