// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.BooleanOp
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.BooleanOp
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
