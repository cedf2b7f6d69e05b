// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base.Menu
{
	/// <summary>
	/// Marks a namespace Brivelin.CyGUI.Base.Menu
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
