// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	/// <summary>Handles dialog data applied to an object.</summary>
	public delegate void CyUpdateDialogEventHandler(object sender, CyUpdateDialogEventArgs args);
}
