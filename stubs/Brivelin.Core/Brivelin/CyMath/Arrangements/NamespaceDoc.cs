// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath.Arrangements
{
	/// <summary>
	/// Marks a namespace Brivelin.CyMath.Arrangements
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
