// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>An opening built from an object file (windows and doors).</summary>
    [Serializable]
    public class BaseOpeningObject : BaseOpening
    {
        protected BaseOpeningObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public BaseOpeningObject()
        {
        }

        public BaseOpeningObject(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
            : base(doc, insertionParent, transform, refNormal, properties, cursoring)
        {
        }

        /// <summary>The materials of the opening's 3D representation.</summary>
        public virtual Brivelin.CyVisu.Public.IMaterialList VisualizationMaterials
        {
            get { return visualizationMaterials; }
        }
    }
}
