namespace Brivelin.PlugIns.RoofConsEx.Tools.RoofProfile
{
	/// <summary>
	/// Marks a namespace that files import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
