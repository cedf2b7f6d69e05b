// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>The two faces of a wall.</summary>
	public enum WallSideType
	{
		Inside,
		Outside,
	}
}
