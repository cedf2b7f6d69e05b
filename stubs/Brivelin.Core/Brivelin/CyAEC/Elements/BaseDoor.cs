// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A door in a wall.</summary>
    [Serializable]
    public class BaseDoor : BaseOpeningObject
    {
        protected BaseDoor(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public BaseDoor()
        {
        }

        public BaseDoor(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
            : base(doc, insertionParent, transform, refNormal, properties, cursoring)
        {
        }

        /// <summary>The door's plan representation, or null.</summary>
        public Openings.DoorRepresentationProperties DoorRepresentationProps
        {
            get { return objectProps.GetTypedObject(typeof(Openings.DoorRepresentationProperties)) as Openings.DoorRepresentationProperties; }
        }
    }
}
