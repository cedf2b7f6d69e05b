// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A hole in a wall or a ceiling.</summary>
    [Serializable]
    public class BaseHole : BaseOpening
    {
        protected BaseHole(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public BaseHole()
        {
        }

        /// <summary>A hole of a type with its contour, placed into its insertion parent.</summary>
        public BaseHole(Document doc, BConstructionalElement insertionParent, BaseOpeningElementContour contour, Transform3D transform, Vector3 refNormal, System.Collections.IList properties, HoleType holeType, bool cursoring)
            : base(doc, insertionParent, transform, refNormal, ToPropertiesList(properties), cursoring)
        {
            Contour = contour;
            HoleType = holeType;
        }

        private static BasePropertiesCollList ToPropertiesList(System.Collections.IList properties)
        {
            var list = properties as BasePropertiesCollList;
            if (list != null || properties == null)
                return list;
            list = new BasePropertiesCollList();
            foreach (object property in properties)
                if (property is BaseProperties)
                    list.Add((BaseProperties)property);
            return list;
        }

        public BaseOpeningElementContour Contour { get; set; }

        public HoleType HoleType { get; set; }


    /// <summary>Cuts the hole into the floor build-up above the ceiling: the solid kernel's work, nothing to cut here.</summary>
    public virtual void AddOpeningToFloorAbove()
    {
    }

    /// <summary>The hole's properties of its type, or null.</summary>
    public BaseHoleProperties HoleProps
    {
        get { return objectProps.GetTypedObject(typeof(BaseHoleProperties)) as BaseHoleProperties; }
    }

    /// <summary>The hole's width: its properties'.</summary>
    public override double Width
    {
        get { BaseHoleProperties props = HoleProps; return props != null ? props.Width : base.Width; }
        set { BaseHoleProperties props = HoleProps; if (props != null) props.Width = value; else base.Width = value; }
    }

    /// <summary>The hole's height: its properties'.</summary>
    public override double Height
    {
        get { BaseHoleProperties props = HoleProps; return props != null ? props.Height : base.Height; }
        set { BaseHoleProperties props = HoleProps; if (props != null) props.Height = value; else base.Height = value; }
    }

    /// <summary>The hole's parapet height: its properties'.</summary>
    protected override double ParapetHeight
    {
        get { BaseHoleProperties props = HoleProps; return props != null ? props.ParapetHeight : base.ParapetHeight; }
    }
    }
}
