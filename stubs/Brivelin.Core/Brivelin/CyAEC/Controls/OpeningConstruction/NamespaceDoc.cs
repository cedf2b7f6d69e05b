// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>
	/// Marks a namespace Brivelin.CyAEC.Controls.OpeningConstruction
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
