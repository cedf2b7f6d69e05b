// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls
{
	/// <summary>Decides which items of a catalogue are shown.</summary>
	public interface ICatalogFilter
	{
		bool IsVisibile(object fileItem);
	}
}
