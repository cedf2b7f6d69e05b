// Stand-in for the program's missing core framework.
namespace CyVisuCmds
{
	/// <summary>
	/// Marks the namespace of the viewer's commands, which the program imports without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
