// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A window in a wall.</summary>
    [Serializable]
    public class BaseWindow : BaseOpeningObject
    {
        protected BaseWindow(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public BaseWindow()
        {
        }

        public BaseWindow(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
            : base(doc, insertionParent, transform, refNormal, properties, cursoring)
        {
        }


    public virtual dynamic Level { get; set; }

    public virtual dynamic Height { get; set; }

    public virtual dynamic GetOpeningPolys(params object[] args)
    {
        return null;
    }

    public virtual dynamic RefNormalRotationXY { get; set; }


    public virtual dynamic SetInsertionParent(params object[] args)
    {
        return null;
    }

    public virtual dynamic ValidateMeasureText(params object[] args)
    {
        return null;
    }

    /// <summary>The window's plan representation, or null.</summary>
    public virtual Brivelin.CyAEC.Elements.Openings.WindowRepresentationProperties WindowRepresentationProps
    {
        get { return objectProps.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.WindowRepresentationProperties)) as Brivelin.CyAEC.Elements.Openings.WindowRepresentationProperties; }
    }

    public virtual dynamic FindOpeningMeasureText(params object[] args)
    {
        return null;
    }

    public virtual dynamic Width { get; set; }
    }
}
