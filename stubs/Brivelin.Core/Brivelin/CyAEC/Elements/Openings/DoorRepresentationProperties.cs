// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>How a door is drawn in the plan.</summary>
    [Serializable]
    public class DoorRepresentationProperties : AECProperties
    {
        public DoorRepresentationProperties() : base(typeof(BaseDoor), 0)
        {
        }

        public DoorRepresentationProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        /// <summary>In which views the door is drawn.</summary>
        public virtual OpeningRepresentationType RepresentationType { get; set; }
    }
}
