// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.XML
{
	/// <summary>
	/// Marks a namespace Brivelin.CyUtil.XML
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
