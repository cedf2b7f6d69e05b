// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Interfaces
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Interfaces
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
