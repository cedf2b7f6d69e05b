// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Structure.Columns
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Structure.Columns
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
