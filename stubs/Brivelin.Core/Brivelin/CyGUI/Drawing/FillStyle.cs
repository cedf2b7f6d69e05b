// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// How an area is filled.
	/// </summary>
	public enum FillStyle
	{
		Empty,
		None = Empty,
		Solid,
		ColorFill = Solid,
		Hatch,
		/// <summary>The hatch under the name the DXF import uses.</summary>
		Hatched = Hatch,
		SolidFilling,
		HorizontalGradient,
		FilledWithHatch
}
}
