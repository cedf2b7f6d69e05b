// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Structures
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Structures
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
