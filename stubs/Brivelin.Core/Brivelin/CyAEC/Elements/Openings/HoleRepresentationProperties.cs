// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>How a hole of one type is drawn in the plan.</summary>
    [Serializable]
    public class HoleRepresentationProperties : AECProperties
    {
        public HoleRepresentationProperties(HoleType holeType) : base(typeof(BaseHole), (int)holeType)
        {
            HoleType = holeType;
        }

        public HoleType HoleType { get; }

        public virtual dynamic TopViewLineProps { get; set; }

        public virtual dynamic TopViewFillProps { get; set; }

        public virtual dynamic InnerEdgeLineProps { get; set; }

        public virtual dynamic OuterEdgeLineProps { get; set; }
    }
}
