// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Draggers
{
	/// <summary>
	/// Marks a namespace Brivelin.CyGUI.Draggers
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
