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
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A cut-out in a wall.</summary>
    [Serializable]
    public class BaseCutOut : BaseOpening
    {
        protected BaseCutOut(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public BaseCutOut()
        {
        }

        public BaseCutOut(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
            : base(doc, insertionParent, transform, refNormal, properties, cursoring)
        {
        }

    }
}
