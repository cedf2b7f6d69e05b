// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Intersection
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Intersection
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
