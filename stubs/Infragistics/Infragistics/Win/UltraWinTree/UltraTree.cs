// Stand-in for the Infragistics WinForms controls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A tree control (over the standard tree view).
	/// </summary>
	public class UltraTree : TreeView
	{
	}
}
