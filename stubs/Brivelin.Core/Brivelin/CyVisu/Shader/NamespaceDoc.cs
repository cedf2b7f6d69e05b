// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Shader
{
	/// <summary>
	/// Marks a namespace Brivelin.CyVisu.Shader
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
