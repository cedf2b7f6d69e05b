// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>The two faces of a wall.</summary>
	public enum WallSideType
	{
		Inside,
		Outside,
		/// <summary>The outside face lies right of the wall's axis, the inside face left of it.</summary>
		Right = Outside, Left = Inside, eLEFT = Inside
	}
}
