// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// The side to which a dimension line is moved off its measured line (the sign of the offset).
	/// </summary>
	public enum MoveDirection
	{
		Left = -1,
		Right = 1
	}
}
