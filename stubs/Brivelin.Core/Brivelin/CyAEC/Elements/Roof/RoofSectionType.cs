// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>What a roof section page shows of a section; what a roof section is on its edge of the roof's footprint.</summary>
	public enum RoofSectionType
	{
		None,
		RoofSection,
		Eaves,
		roofType,
		Standard,
		Gable,
		PultHalle,
		StandardFlat,
		FlatDummy,
		HigherShelf,
		Pitched, Mansard, VertFirstCrease
	}
}
