// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The panel description a library object carries: its kind, peak power and position.</summary>
	public class BaseRoofPanelContour
	{
		public BaseRoofPanelProperties.RoofPanelType PanelType { get; set; }

		public double PeakPower { get; set; }

		public BaseRoofPanelProperties.RoofPanelPositionType PositionType { get; set; }
	}
}
