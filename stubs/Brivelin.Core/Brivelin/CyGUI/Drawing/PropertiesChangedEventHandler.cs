// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Drawing
{
	public delegate void PropertiesChangedEventHandler(object sender, PropertiesPreviewEventArgs e);
}
