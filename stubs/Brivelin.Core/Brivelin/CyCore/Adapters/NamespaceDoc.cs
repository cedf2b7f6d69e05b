// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Adapters
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Adapters
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
