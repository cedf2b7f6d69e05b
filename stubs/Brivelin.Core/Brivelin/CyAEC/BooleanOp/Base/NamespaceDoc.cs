// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.BooleanOp.Base
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.BooleanOp.Base
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
