// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// A label that shows a file path.
	/// </summary>
	public class PathLabel : Label
	{
		public PathLabel()
		{
			this.AutoEllipsis = true;
		}
	}
}
