// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// The kind of value a <see cref="NumericEditor"/> edits.
	/// </summary>
	public enum NumericValueType
	{
		Default,
		Length,
		Millimeter,
		DistanceOrLength = Length,
		Positive,
		Integer,
		Angle,
		Distance = Length,
		Volume,
		Float,
		LENGTH
}
}
