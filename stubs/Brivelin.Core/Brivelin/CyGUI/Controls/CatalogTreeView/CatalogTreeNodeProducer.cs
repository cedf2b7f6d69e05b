// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// A producer's address and pictures.
	/// </summary>
	public class CatalogTreeNodeProducer : CatalogTreeNode
	{
		public CatalogTreeNodeProducer()
		{
			this.NodeType = CatalogTreeNodeType.Producer;
		}

		public string Name { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string PostalCode { get; set; }
		public string Town { get; set; }
		public string Country { get; set; }
		public string Url { get; set; }
		public string Phone { get; set; }
		public string MailAddress { get; set; }
		public string Fax { get; set; }
		public Image SmallIcon { get; set; }
		public Image LargeIcon { get; set; }
		public Image Logo { get; set; }
	}
}
