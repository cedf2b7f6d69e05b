// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	public delegate void CyInitDialogEventHandler(object sender, CyInitDialogEventArgs e);
}
