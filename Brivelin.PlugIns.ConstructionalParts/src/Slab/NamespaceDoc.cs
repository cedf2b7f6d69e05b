namespace Brivelin.PlugIns.ConstructionalParts.Slab
{
	/// <summary>
	/// Marks the plug-in's namespace for slabs, which the foundation tools import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
