// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// How a line is drawn: not at all, with its colour, or with a fill.
	/// </summary>
	public enum LineStyle
	{
		Empty,
		Solid,
		Filled
	}
}
