// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>Edits the filling of a casement (shows the casement's filling).</summary>
	public class CasementFillingEditor : UserControl
	{
		private readonly Label label = new Label { Dock = DockStyle.Fill };
		private Brivelin.CyAEC.Elements.OpeningConstruction.Casement casement;

		public CasementFillingEditor()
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
