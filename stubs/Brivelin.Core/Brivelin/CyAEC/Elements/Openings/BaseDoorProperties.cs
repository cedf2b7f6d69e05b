// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of a door.</summary>
    [Serializable]
    public class BaseDoorProperties : OpeningObjectProperties
    {
        /// <summary>A door 1 m wide and 2 m high until it is given its size.</summary>
        public BaseDoorProperties() : base(typeof(BaseDoor), 0)
        {
            Width = 1.0;
            Height = 2.0;
        }

        public BaseDoorProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual DoorFrameType FrameType { get; set; }

        public virtual double FrameWidth { get; set; }

        public virtual double FrameDepth { get; set; }

        /// <summary>The frame's material.</summary>
        public virtual Brivelin.CyAEC.Materials.AECMaterial FrameMaterial { get; set; } = new Brivelin.CyAEC.Materials.AECMaterial();

        /// <summary>The placement of the frame material's texture.</summary>
        public virtual Brivelin.CyMath.Transform3D FrameTexTransform { get; set; } = new Brivelin.CyMath.Transform3D();

        public virtual double DoorRebate { get; set; }

        public virtual double DoorOverlap { get; set; }

        public virtual double RevealDepth { get; set; }

        /// <summary>A copy with its own frame material and texture placement.</summary>
        public override object Clone()
        {
            var copy = (BaseDoorProperties)base.Clone();
            copy.FrameMaterial = new Brivelin.CyAEC.Materials.AECMaterial(FrameMaterial);
            copy.FrameTexTransform = new Brivelin.CyMath.Transform3D(FrameTexTransform);
            return copy;
        }
    }
}
