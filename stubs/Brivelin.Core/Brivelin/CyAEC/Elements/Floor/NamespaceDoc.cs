// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Floor
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Floor
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
