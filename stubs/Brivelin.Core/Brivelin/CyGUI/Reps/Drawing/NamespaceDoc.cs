// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Reps.Drawing
{
	/// <summary>
	/// Marks a namespace Brivelin.CyGUI.Reps.Drawing
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
