// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>How a wall meets the walls it touches.</summary>
	public enum IntersectionMode
	{
		None,
		Extend,
		DirectConnection,
		CleanGeoProps
	}
}
