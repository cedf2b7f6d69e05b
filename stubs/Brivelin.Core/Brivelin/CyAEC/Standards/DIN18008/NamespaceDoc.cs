// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Standards.DIN18008
{
	/// <summary>
	/// Marks a namespace that files import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
