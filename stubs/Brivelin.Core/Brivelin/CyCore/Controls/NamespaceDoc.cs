// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Controls
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Controls
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
