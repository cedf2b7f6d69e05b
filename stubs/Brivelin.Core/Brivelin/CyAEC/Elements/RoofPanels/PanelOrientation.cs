// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>How a solar panel lies: its long side across or up the roof.</summary>
	public enum PanelOrientation
	{
		Horizontal,
		Landscape = Horizontal,

		Vertical,
		Portrait = Vertical
	}
}
