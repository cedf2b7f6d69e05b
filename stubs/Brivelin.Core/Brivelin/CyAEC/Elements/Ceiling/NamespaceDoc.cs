// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Ceiling
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Ceiling
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
