// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// The kind of value that a <see cref="NumericEditor"/> shows.
	/// </summary>
	public enum NumericValueType
	{
		Length,
		Millimeter
	}
}
