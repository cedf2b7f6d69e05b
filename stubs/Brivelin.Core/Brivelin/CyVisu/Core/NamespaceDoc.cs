// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Core
{
	/// <summary>
	/// Marks a namespace Brivelin.CyVisu.Core
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
