// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.History
{
	/// <summary>
	/// Marks a namespace Brivelin.CyUtil.History
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
