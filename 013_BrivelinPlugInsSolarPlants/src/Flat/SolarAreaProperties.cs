using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;

namespace Brivelin.PlugIns.SolarPlants.Flat
{
    /// <summary>
    /// The common properties of a flat-roof solar area: its contour, its module grid and the
    /// place of the grid's origin.
    /// </summary>
    [Serializable]
    public class SolarAreaProperties : AECProperties
    {
        public SolarAreaProperties()
            : base(typeof(BaseSolarArea), 0)
        {
        }

        public SolarAreaProperties(SolarAreaProperties source)
            : base(source)
        {
        }

        protected SolarAreaProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override object Clone()
        {
            return new SolarAreaProperties(this);
        }
    }
}
