// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Elements
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Elements
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
