// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
	/// <summary>Handles the object about to be selected in a document.</summary>
	public delegate void SelectObjectEventHandler(object sender, SelectObjectEventArgs args);
}
