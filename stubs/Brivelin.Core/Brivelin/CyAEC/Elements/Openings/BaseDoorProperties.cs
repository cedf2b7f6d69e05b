// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of a door.</summary>
    public class BaseDoorProperties : OpeningObjectProperties
    {
        public BaseDoorProperties() : base(typeof(BaseDoor), 0)
        {
        }

        public BaseDoorProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual DoorFrameType FrameType { get; set; }

        public virtual dynamic FrameWidth { get; set; }

        public virtual dynamic FrameDepth { get; set; }

        public virtual dynamic FrameMaterial { get; set; }

        public virtual dynamic FrameTexTransform { get; set; }

        public virtual dynamic DoorRebate { get; set; }

        public virtual dynamic DoorOverlap { get; set; }

        public virtual dynamic RevealDepth { get; set; }
    }
}
