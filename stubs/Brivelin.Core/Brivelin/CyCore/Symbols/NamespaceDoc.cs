// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Symbols
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Symbols
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
