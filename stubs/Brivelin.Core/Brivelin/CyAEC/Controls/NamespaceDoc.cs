// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Controls
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Controls
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
