// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Segments
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Segments
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
