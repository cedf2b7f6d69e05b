// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A ceiling.</summary>
    [Serializable]
    public class BaseCeiling : BaseObject
    {
        public BaseCeiling()
        {
        }

        public BaseCeiling(Document document) : base(document)
        {
        }

        protected BaseCeiling(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public Brivelin.CyMath.Geo3D.Poly3 Contour { get; set; } = new Brivelin.CyMath.Geo3D.Poly3();

        public System.Collections.Generic.List<BaseOpening> Openings { get; } = new System.Collections.Generic.List<BaseOpening>();

        public double Thickness { get; set; }

        /// <summary>The ceiling's solids: built by the solid kernel, none in the stand-in.</summary>
        public System.Collections.Generic.List<Brivelin.CySolid.Solid> Solids { get; } = new System.Collections.Generic.List<Brivelin.CySolid.Solid>();

        public Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties Layout { get; set; } = new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties();
    }
}
