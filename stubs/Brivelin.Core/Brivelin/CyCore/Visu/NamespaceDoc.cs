// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Visu
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Visu
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
