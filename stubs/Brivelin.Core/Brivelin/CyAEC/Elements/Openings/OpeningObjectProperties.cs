// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>An opening built from an object file: its size, its height above the floor and its file.</summary>
    [Serializable]
    public class OpeningObjectProperties : AECProperties
    {
        public OpeningObjectProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual string ObjectFile { get; set; }

        public virtual double Width { get; set; }

        public virtual double Height { get; set; }

        public virtual double ParapetHeight { get; set; }

        public virtual bool LeftHinge { get; set; }
    }
}
