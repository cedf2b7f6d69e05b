// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Adapters.Serializer
{
	/// <summary>
	/// Marks a namespace Brivelin.CyCore.Adapters.Serializer
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
