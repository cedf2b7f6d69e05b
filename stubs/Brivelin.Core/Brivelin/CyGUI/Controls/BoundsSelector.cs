// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyMath;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A button that shows a box's size and lets the user enter a new one.</summary>
	public class BoundsSelector : Button
	{
		private BoundingBox boundaries = new BoundingBox();

		/// <summary>Raised when a new box was entered and accepted.</summary>
		public event EventHandler ClickApply;

		/// <summary>Raised when a new box was entered and accepted.</summary>
		public event EventHandler BoundsChanged;

		/// <summary>The box shown; setting it shows its size as the button's text.</summary>
		public BoundingBox Boundaries
		{
			get { return boundaries; }
			set
			{
				boundaries = value ?? new BoundingBox();
				Text = string.Format("{0:0.###} x {1:0.###} x {2:0.###}", boundaries.BoxWidth, boundaries.BoxDepth, boundaries.BoxHeight);
			}
		}

		/// <summary>Whether the button has a drop-down part.</summary>
		public bool SplitButton { get; set; }

		/// <summary>Shows the box (its lowest corner and its size) in a dialog; OK takes the box entered and raises the events.</summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			string[] names = { "numX", "numY", "numZ", "numWidth", "numDepth", "numHeight" };
			Vector3 min = boundaries.IsEmpty ? new Vector3() : boundaries.BoxMin;
			double[] values = { min.x, min.y, min.z, boundaries.BoxWidth, boundaries.BoxDepth, boundaries.BoxHeight };
			NumericUpDown[] editors = new NumericUpDown[names.Length];
			using (Form dialog = new Form { Text = Text, FormBorderStyle = FormBorderStyle.FixedDialog, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
			{
				TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
				for (int i = 0; i < names.Length; i++)
				{
					editors[i] = new NumericUpDown { Name = names[i], DecimalPlaces = 3, Minimum = -1000000, Maximum = 1000000, Value = (decimal)values[i] };
					table.Controls.Add(new Label { Text = names[i].Substring(3), AutoSize = true, Anchor = AnchorStyles.Left });
					table.Controls.Add(editors[i]);
				}
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				table.Controls.Add(ok);
				table.Controls.Add(cancel);
				dialog.Controls.Add(table);
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
			}
			min = new Vector3((double)editors[0].Value, (double)editors[1].Value, (double)editors[2].Value);
			Boundaries = new BoundingBox(min, min + new Vector3((double)editors[3].Value, (double)editors[4].Value, (double)editors[5].Value));
			ClickApply?.Invoke(this, EventArgs.Empty);
			BoundsChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
