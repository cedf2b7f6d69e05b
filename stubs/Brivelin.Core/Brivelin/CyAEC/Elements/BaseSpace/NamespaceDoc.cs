// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.BaseSpace
{
	/// <summary>
	/// Marks a namespace that files import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
