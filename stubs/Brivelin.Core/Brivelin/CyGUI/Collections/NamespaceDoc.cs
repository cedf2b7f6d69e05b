// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Collections
{
	/// <summary>
	/// Marks a namespace Brivelin.CyGUI.Collections
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
