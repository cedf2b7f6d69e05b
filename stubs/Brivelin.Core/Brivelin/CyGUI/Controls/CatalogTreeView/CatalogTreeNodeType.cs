// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// The kind of a catalogue tree node.
	/// </summary>
	public enum CatalogTreeNodeType
	{
		Producer,
		Category,
		Product
	}
}
