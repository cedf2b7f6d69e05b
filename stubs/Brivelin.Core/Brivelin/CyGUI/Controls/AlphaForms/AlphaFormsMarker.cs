// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls.AlphaForms
{
	/// <summary>Marks a part of an alpha form that the transformer leaves clear for its controls.</summary>
	public class AlphaFormsMarker : Panel
	{
		/// <summary>The width of the border filled around the marked part.</summary>
		public uint FillBorder { get; set; }
	}
}
