// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Views
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Views
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
