// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// What a numeric editor's value is.
	/// </summary>
	public enum NumericValueType
	{
		Default,
		Length,
		Millimeter
	}
}
