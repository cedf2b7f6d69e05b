// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Undos
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Undos
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
