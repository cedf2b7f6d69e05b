// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Config
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Config
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
