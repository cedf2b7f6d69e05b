// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Icons
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Icons
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
