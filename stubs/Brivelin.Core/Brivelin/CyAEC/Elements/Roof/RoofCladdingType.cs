// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The sheet-metal cladding of a roof.</summary>
	public enum RoofCladdingType
	{
		None,
		StandingDoubleSeamCloaking,
		StandingSeamCladding,
		CorrugatedSheetCladding
	}
}
