// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Workspace
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Workspace
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
