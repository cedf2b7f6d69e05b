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

    public virtual dynamic GetOpeningPolys(params object[] args)
    {
        return null;
    }

    public virtual dynamic RefNormalRotationXY { get; set; }

    public virtual dynamic SetInsertionParent(params object[] args)
    {
        return null;
    }


    public virtual dynamic HoleProps { get; set; }

    public virtual dynamic Width { get; set; }

    public virtual dynamic Level { get; set; }

    public virtual dynamic Height { get; set; }

    }
}
