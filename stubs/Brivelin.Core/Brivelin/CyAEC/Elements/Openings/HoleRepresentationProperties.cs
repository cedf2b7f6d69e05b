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

        public virtual Brivelin.CyGUI.Drawing.LineProperties TopViewLineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

        public virtual Brivelin.CyCore.Hatchures.HatchFillProperties TopViewFillProps { get; set; } = new Brivelin.CyCore.Hatchures.HatchFillProperties();

        public virtual Brivelin.CyGUI.Drawing.LineProperties InnerEdgeLineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

        public virtual Brivelin.CyGUI.Drawing.LineProperties OuterEdgeLineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();
    }
}
