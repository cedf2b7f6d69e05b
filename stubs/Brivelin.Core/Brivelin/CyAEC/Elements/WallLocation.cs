// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
	/// <summary>The side of a dormer that a wall stands on.</summary>
	public enum WallLocation
	{
		FRONT,
		LEFT,
		RIGHT,
		Front = FRONT,
		Left = LEFT,
		Right = RIGHT,
	}
}
