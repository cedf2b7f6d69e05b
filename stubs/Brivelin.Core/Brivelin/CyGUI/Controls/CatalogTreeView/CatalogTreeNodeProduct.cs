// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// A product of a producer catalogue: its drawing, its PDF sheet and its producer.
	/// </summary>
	public class CatalogTreeNodeProduct : CatalogTreeNode, IProductDetails
	{
		public string AssemblyDBID { get; set; }

		public string AssemblyDrawingPath { get; set; }

		public string Product { get; set; }
		public string ProductLink { get; set; }
		public string ProductLinkText { get; set; }
		public string Company { get; set; }
		public string CompanyLink { get; set; }
		public string CompanyLinkText { get; set; }
		public byte[] PdfData { get; set; }
	}
}
