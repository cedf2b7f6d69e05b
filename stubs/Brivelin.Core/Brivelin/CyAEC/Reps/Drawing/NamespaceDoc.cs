// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Reps.Drawing
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Reps.Drawing
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
