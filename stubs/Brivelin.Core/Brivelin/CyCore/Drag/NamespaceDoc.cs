// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Drag
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Drag
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
