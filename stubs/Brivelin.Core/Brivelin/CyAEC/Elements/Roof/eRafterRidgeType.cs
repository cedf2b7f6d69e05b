// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>How a crease's rafters are cut at the ridge.</summary>
	public enum eRafterRidgeType
	{
		None,
		BIRDSMOUTH,
		EXACT,
		Sharp,
		Direct
	}
}
