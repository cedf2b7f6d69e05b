// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// An entry of a catalogue tree: its caption and the folder of the catalogue it comes from.
	/// </summary>
	public class CatalogTreeNode
	{
		public CatalogTreeNodeType NodeType { get; set; }

		public string PreviewDescription { get; set; }

		public string RootDirectory { get; set; }

		public override string ToString()
		{
			return this.PreviewDescription;
		}
	}
}
