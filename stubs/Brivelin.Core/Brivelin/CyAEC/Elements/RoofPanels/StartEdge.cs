// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The corner of a plant its module grid starts from.</summary>
	public enum StartEdge
	{
		LeftBottom,
		LeftTop,
		RightBottom,
		RightTop
	}
}
