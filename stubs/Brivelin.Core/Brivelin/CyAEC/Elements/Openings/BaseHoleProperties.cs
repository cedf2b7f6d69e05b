// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of a hole of one type.</summary>
    public class BaseHoleProperties : AECProperties
    {
        public BaseHoleProperties(HoleType holeType) : base(typeof(BaseHole), (int)holeType)
        {
            HoleType = holeType;
        }

        public HoleType HoleType { get; }
    }
}
