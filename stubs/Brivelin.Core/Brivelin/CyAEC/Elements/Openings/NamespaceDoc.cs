// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.Openings
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
