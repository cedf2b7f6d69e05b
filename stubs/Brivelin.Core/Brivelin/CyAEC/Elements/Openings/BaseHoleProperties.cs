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

        /// <summary>A hole of the type, 1 m by 1 m until it is given its size.</summary>
        public BaseHoleProperties(HoleType holeType) : base(typeof(BaseHole), (int)holeType)
        {
            HoleType = holeType;
            Width = Height = 1.0;
        }

        public HoleType HoleType { get; }

        /// <summary>The hole's outer width.</summary>
        public virtual double Width { get; set; }

        /// <summary>The hole's outer height.</summary>
        public virtual double Height { get; set; }

        /// <summary>The height of the hole's foot above its wall's.</summary>
        public virtual double ParapetHeight { get; set; }

        /// <summary>The shape of the hole's contour.</summary>
        public virtual ContourType ContourShape { get; set; }
    }
}
