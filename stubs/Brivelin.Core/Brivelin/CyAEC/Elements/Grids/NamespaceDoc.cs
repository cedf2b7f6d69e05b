// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Grids
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Grids
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
