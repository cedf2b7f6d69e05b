// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>What a roof section is on its edge of the roof's footprint.</summary>
	public enum RoofSectionType
	{
		Standard,
		Gable,
		PultHalle,
		StandardFlat,
		FlatDummy,
		HigherShelf
	}
}
