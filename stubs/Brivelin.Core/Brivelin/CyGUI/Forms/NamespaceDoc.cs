// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Forms
{
	/// <summary>
	/// Marks a namespace Brivelin.CyGUI.Forms
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
