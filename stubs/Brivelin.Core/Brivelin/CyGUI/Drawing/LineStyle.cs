// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// How a line is drawn: not at all, with its colour, or with a fill.
	/// </summary>
	public enum LineStyle
	{
		Empty,
		/// <summary>No line, under the name the DXF export uses.</summary>
		None = Empty,
		Solid,
		/// <summary>The solid line under the name the roof library uses.</summary>
		Straight = Solid,
		Filled,
		Line = Solid,
		NoLine
}
}
