// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The shapes of dormers (the object sub type of a dormer).</summary>
	public enum eDormerTypes
	{
		DormerShedTypeA,
		Shed,
		Gable,
		Triangular,
		Hip,
		Trapezoidal,
		Arc,
		Eyebrow,
		RoofAttic,
		Split,
		eSHED_SYMMETRIC, eSHED_NON_SYMMETRIC, eRECTANGLE, eHIP_SYMMETRIC, eHIP_NON_SYMMETRIC, eGABLE_SYMMETRIC, eGABLE_NON_SYMMETRIC
	}
}
