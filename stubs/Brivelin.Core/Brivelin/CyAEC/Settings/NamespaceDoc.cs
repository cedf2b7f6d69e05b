// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Settings
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Settings
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
