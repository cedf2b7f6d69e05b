// Stand-in for the Infragistics WinForms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A group box (over the standard one).
	/// </summary>
	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		public Color BackColorInternal
		{
			get { return this.BackColor; }
			set { this.BackColor = value; }
		}

		public void BeginInit() { }

		public void EndInit() { }
	}
}
