namespace FenviVan.MelvaTix.Elements.Walls
{
	/// <summary>
	/// Marks a namespace that files import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
