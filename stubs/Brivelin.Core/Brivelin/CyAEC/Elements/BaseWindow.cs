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

        /// <summary>The window's plan representation, or null.</summary>
        public Openings.WindowRepresentationProperties WindowRepresentationProps
        {
            get { return objectProps.GetTypedObject(typeof(Openings.WindowRepresentationProperties)) as Openings.WindowRepresentationProperties; }
        }
    }
}
