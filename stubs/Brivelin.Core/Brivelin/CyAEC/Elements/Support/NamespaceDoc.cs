// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Support
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Support
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
