// Stand-in for the program's missing core framework.
namespace Brivelin.CySolid.Csg
{
	/// <summary>How an operation node combines its children (the order of the operation combo box).</summary>
	public enum BooleanOperation
	{
		Merge,
		Union,
		Intersection,
		Difference
	}
}
