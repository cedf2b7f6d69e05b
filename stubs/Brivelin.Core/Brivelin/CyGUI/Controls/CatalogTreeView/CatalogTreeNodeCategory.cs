// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// A category of a producer catalogue.
	/// </summary>
	public class CatalogTreeNodeCategory : CatalogTreeNode
	{
		public string CategoryDBID { get; set; }

		public CatalogTreeNodeCategoryType CategoryType { get; set; }
	}
}
