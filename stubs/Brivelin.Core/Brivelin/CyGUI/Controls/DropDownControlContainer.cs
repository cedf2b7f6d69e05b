// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A drop-down that holds one control.</summary>
	public class DropDownControlContainer : ToolStripDropDown
	{
		public DropDownControlContainer(Control control)
		{
			Items.Add(new ToolStripControlHost(control) { AutoSize = false, Size = control.Size });
		}
	}
}
