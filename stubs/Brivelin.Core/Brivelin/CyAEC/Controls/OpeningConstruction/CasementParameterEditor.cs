// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>Edits the parameters of a casement (shows its name).</summary>
	public class CasementParameterEditor : UserControl
	{
		private readonly Label label = new Label { Dock = DockStyle.Fill };
		private Brivelin.CyAEC.Elements.OpeningConstruction.Casement casement;

		public CasementParameterEditor()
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
