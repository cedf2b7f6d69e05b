// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Converter
{
	/// <summary>
	/// Marks a namespace Brivelin.CyVisu.Converter
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
