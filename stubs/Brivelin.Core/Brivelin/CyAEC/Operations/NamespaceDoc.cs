// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Operations
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Operations
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
