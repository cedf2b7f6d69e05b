// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Elements.Openings;
using System.Linq;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A window built from a window construction.</summary>
    [Serializable]
    public class BaseWindowConstruction : BaseOpeningConstruction
    {
        protected BaseWindowConstruction(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public BaseWindowConstruction()
        {
        }

        public BaseWindowConstruction(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
            : base(doc, insertionParent, transform, refNormal, properties, cursoring)
        {
        }

        public BaseWindowConstruction(Document doc) : base(doc)
        {
        }

        public BaseWindowConstruction(BaseWindowConstruction source) : base(source)
        {
            RefNormal = source.RefNormal == null ? null : new Vector3(source.RefNormal);
        }

        /// <summary>The window's construction properties, or null.</summary>
        public WindowConstructionProperties WindowProps
        {
            get { return objectProps.GetTypedObject(typeof(WindowConstructionProperties)) as WindowConstructionProperties; }
        }

        /// <summary>The window's plan representation, or null.</summary>
        public WindowRepresentationProperties WindowRepresentationProps
        {
            get { return objectProps.GetTypedObject(typeof(WindowRepresentationProperties)) as WindowRepresentationProperties; }
        }

        /// <summary>The text of the window's sill height, or null.</summary>
        public BSillText FindSillText()
        {
            return BaseObjectList.OfType<BSillText>().FirstOrDefault();
        }

        /// <summary>The window's width: its construction properties'.</summary>
        public override double Width
        {
            get { WindowConstructionProperties props = WindowProps; return props != null ? props.Width : base.Width; }
            set { WindowConstructionProperties props = WindowProps; if (props != null) props.Width = value; else base.Width = value; }
        }

        /// <summary>The window's height: its construction properties'.</summary>
        public override double Height
        {
            get { WindowConstructionProperties props = WindowProps; return props != null ? props.Height : base.Height; }
            set { WindowConstructionProperties props = WindowProps; if (props != null) props.Height = value; else base.Height = value; }
        }

        /// <summary>The window's parapet height: its construction properties'.</summary>
        protected override double ParapetHeight
        {
            get { WindowConstructionProperties props = WindowProps; return props != null ? props.ParapetHeight : base.ParapetHeight; }
        }
    }
}
