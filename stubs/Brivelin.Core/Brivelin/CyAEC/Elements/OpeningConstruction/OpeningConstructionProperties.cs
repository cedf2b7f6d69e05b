// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The properties of an opening built from a construction: the construction and the opening's size.</summary>
    [Serializable]
    public class OpeningConstructionProperties : AECProperties
    {
        public OpeningConstructionProperties()
        {
        }

        public OpeningConstructionProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual Construction Construction { get; set; } = new Construction();

        public virtual double Width { get; set; }

        public virtual double Height { get; set; }

        public virtual double ParapetHeight { get; set; }
    }
}
