// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Operations
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Operations
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
