// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D drawing object: in the model, or only in the view it was drawn in (view specific).</summary>
    [Serializable]
    public class Base2DObject : BaseObject
    {
        public Base2DObject(Document document, bool viewSpecific, Base2DProperties properties, bool copyProperties) : base(document)
        {
            IsViewSpecific = viewSpecific;
            Props2D = copyProperties && properties != null ? (Base2DProperties)properties.Clone() : properties;
        }

        /// <summary>Reads the object as GetObjectData wrote it (undo copies).</summary>
        protected Base2DObject(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            IsViewSpecific = info.GetBoolean("IsViewSpecific");
            Props2D = (Base2DProperties)info.GetValue("Props2D", typeof(Base2DProperties));
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("IsViewSpecific", IsViewSpecific);
            info.AddValue("Props2D", Props2D);
        }

        /// <summary>The object's own properties.</summary>
        public Base2DProperties Props2D { get; set; }

        public LineProperties LineProps
        {
            get { return Props2D != null ? Props2D.LineProps : null; }
        }
    }
}
