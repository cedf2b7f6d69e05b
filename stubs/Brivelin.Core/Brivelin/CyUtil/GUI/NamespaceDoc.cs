// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.GUI
{
	/// <summary>
	/// Marks a namespace Brivelin.CyUtil.GUI
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
