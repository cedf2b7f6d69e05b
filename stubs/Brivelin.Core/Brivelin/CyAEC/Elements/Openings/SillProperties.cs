// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The sill of a window.</summary>
    [Serializable]
    public class SillProperties : AECProperties
    {
        public SillProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public SillSideProperties Inside { get; } = new SillSideProperties();

        public SillSideProperties Outside { get; } = new SillSideProperties();
    }
}
