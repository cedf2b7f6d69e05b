// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Reps
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Reps
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
