// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>What a roof section page shows of a section.</summary>
	public enum RoofSectionType
	{
		None,
		RoofSection,
		Eaves,
		roofType,
	}
}
