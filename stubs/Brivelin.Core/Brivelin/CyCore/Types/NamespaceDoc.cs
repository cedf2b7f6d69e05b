// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Types
{
	/// <summary>
	/// Marks the namespace of the core's value types, which files import without naming one of them.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
