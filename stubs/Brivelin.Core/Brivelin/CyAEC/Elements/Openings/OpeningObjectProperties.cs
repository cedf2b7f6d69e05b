// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>An opening built from an object file: its size, its height above the floor and its file.</summary>
    public class OpeningObjectProperties : AECProperties
    {
        public OpeningObjectProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual dynamic ObjectFile { get; set; }

        public virtual dynamic Width { get; set; }

        public virtual dynamic Height { get; set; }

        public virtual double ParapetHeight { get; set; }

        public virtual bool LeftHinge { get; set; }
    }
}
