// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.RoofPanels;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>The roof panel description of a catalogue 3D object: its kind, position and peak power.</summary>
    public class BaseRoofPanelContour
    {
        public BaseRoofPanelProperties.RoofPanelType PanelType { get; set; }

        public BaseRoofPanelProperties.RoofPanelPositionType PositionType { get; set; }

        /// <summary>The peak power in W.</summary>
        public double PeakPower { get; set; }
    }
}
