// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// A producer catalogue found in the catalogue folder.
	/// </summary>
	public class CatalogTreeNodeProducerInfo : CatalogTreeNode
	{
		public CatalogTreeNodeProducerInfo()
		{
			this.NodeType = CatalogTreeNodeType.Producer;
		}

		public string PathToHTMLInfo { get; set; }

		public string PreviewImagePath { get; set; }
	}
}
