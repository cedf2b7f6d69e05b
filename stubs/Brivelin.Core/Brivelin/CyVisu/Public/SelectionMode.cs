// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>How a renderer shows selected nodes.</summary>
	public enum SelectionMode
	{
		None,
		Material
	}
}
