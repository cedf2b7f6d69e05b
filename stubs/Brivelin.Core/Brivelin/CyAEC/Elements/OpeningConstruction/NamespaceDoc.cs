// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Elements.OpeningConstruction
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
