// Stand-in for the namespace of the VisuMan plug-in, which is not part of this program; files import it without naming one of its types.
namespace Brivelin.PlugIns.VisuMan
{
	/// <summary>
	/// Marks a namespace that files import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
