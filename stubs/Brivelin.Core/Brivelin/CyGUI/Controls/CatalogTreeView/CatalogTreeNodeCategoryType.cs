// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// The kind of a catalogue category.
	/// </summary>
	public enum CatalogTreeNodeCategoryType
	{
		Chapter
	}
}
