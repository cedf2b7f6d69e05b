// Stand-in for the CAM library (FenviVan.RennotraCAM) that the roof library calls.
namespace FenviVan.RennotraCAM
{
	/// <summary>
	/// Marks a namespace that files import without naming one of its types.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
