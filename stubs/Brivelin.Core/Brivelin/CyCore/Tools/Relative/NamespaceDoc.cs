// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools.Relative
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Tools.Relative
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
