// Stand-in for the Infragistics WinForms controls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The page of controls shown on every tab of an <see cref="UltraTabControl"/>.
	/// </summary>
	public class UltraTabSharedControlsPage : Panel
	{
	}
}
