// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// The dash style of a line.
	/// </summary>
	public enum PenStyle
	{
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot,
		/// <summary>No line drawn.</summary>
		Invisible
	}
}
