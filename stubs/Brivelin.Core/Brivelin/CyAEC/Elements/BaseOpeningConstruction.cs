// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>An opening built from a window construction (windows and doors of constructions).</summary>
    [Serializable]
    public abstract class BaseOpeningConstruction : BaseOpening
    {
        protected BaseOpeningConstruction(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected BaseOpeningConstruction()
        {
        }

        protected BaseOpeningConstruction(Document doc) : base(doc)
        {
        }

        protected BaseOpeningConstruction(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
            : base(doc, insertionParent, transform, refNormal, properties, cursoring)
        {
        }

        protected BaseOpeningConstruction(BaseOpeningConstruction source) : base(source)
        {
        }
    }
}
