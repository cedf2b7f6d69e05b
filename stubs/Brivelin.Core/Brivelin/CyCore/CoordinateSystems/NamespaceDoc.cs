// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.CoordinateSystems
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.CoordinateSystems
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
