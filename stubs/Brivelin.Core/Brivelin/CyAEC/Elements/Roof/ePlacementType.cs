// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>How a roof's rafters are divided over their crease.</summary>
	public enum ePlacementType
	{
		Standard
	}
}
