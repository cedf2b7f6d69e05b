// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of a hole of one type.</summary>
    [Serializable]
    public class BaseHoleProperties : AECProperties
    {
    /// <summary>The shapes of a hole's contour.</summary>
        public enum ContourType
        {
            Rectangle,
            Circle,
            Polygon
        }

        public BaseHoleProperties(HoleType holeType) : base(typeof(BaseHole), (int)holeType)
        {
            HoleType = holeType;
        }

        public HoleType HoleType { get; }

        public virtual dynamic Width { get; set; }

        public virtual dynamic Height { get; set; }

        public virtual dynamic ParapetHeight { get; set; }

        public virtual dynamic ContourShape { get; set; }
    }
}
