// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.OP
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.OP
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
