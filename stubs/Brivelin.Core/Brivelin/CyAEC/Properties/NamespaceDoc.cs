// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Properties
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Properties
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
