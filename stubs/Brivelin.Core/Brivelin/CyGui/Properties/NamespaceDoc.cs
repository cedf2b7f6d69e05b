// Stand-in for the program's missing core framework.
namespace Brivelin.CyGui.Properties
{
	/// <summary>
	/// Marks a namespace of the core that files import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}

namespace Brivelin.CyGUI.Properties
{
	/// <summary>
	/// The same namespace as the roof library spells it (a path of its own would clash with the one above
	/// where file names are compared without case).
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
