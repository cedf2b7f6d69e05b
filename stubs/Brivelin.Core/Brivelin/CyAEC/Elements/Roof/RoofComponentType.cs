// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The timber parts of a roof construction.</summary>
	public enum RoofComponentType
	{
		Rafter,
		CollarBeam,
		Purlin,
		HallPurlin,
		InferiorPurlin,
		ExtraPurlin
	}
}
