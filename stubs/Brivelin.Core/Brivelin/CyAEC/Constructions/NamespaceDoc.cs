// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Constructions
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Constructions
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
