// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>Edits the opening type of a casement (shows the casement's type).</summary>
	public class CasementTypeEditor : UserControl
	{
		private readonly Label label = new Label { Dock = DockStyle.Fill };
		private Brivelin.CyAEC.Elements.OpeningConstruction.Casement casement;

		public CasementTypeEditor()
		{
			Controls.Add(label);
		}

		/// <summary>The casement edited.</summary>
		public Brivelin.CyAEC.Elements.OpeningConstruction.Casement Casement
		{
			get { return casement; }
			set
			{
				casement = value;
				label.Text = casement == null ? string.Empty : casement.GetTypeName();
			}
		}
	}
}
