// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The sill on one side of a window.</summary>
    [Serializable]
    public class SillSideProperties
    {
        public SillType Type { get; set; }

        public double Angle { get; set; }

        public bool BottomUsesAngle { get; set; }

        public double ExtendDepth { get; set; }

        public double ExtendLeft { get; set; }

        public double ExtendRight { get; set; }

        public double Thickness { get; set; }
    }
}
