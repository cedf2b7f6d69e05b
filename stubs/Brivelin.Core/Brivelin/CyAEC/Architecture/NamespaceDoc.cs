// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Architecture
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Architecture
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
