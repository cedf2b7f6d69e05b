// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Configuration
{
	/// <summary>
	/// Marks a namespace Brivelin.CyVisu.Configuration
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
