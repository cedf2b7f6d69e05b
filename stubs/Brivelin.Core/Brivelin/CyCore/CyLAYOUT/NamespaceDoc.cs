// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.CyLAYOUT
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.CyLAYOUT
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
