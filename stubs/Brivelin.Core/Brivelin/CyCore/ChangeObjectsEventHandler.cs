// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
	/// <summary>Handles the objects changed in a document.</summary>
	public delegate void ChangeObjectsEventHandler(object sender, ChangeObjectsEventArgs args);
}
