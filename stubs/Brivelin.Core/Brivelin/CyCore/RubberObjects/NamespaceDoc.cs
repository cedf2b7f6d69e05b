// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.RubberObjects
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.RubberObjects
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
