// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Wall.FacadeGrid
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Wall.FacadeGrid
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
