// Stand-in for the program's missing core framework.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// A drop-down that holds one control: a borderless window shown under its button and hidden when it is
	/// closed or loses the focus (kept for the next drop-down). A window of its own rather than a tool-strip
	/// drop-down, because Mono's tool tips want a form at the top of the control they are shown over.
	/// </summary>
	public class DropDownControlContainer : Form
	{
		public DropDownControlContainer(Control control)
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = control.Size;
			Controls.Add(control);
		}

		/// <summary>Whether the tool tips of the held control are shown.</summary>
		public bool ShowItemToolTips { get; set; }

		/// <summary>Raised before the drop-down opens.</summary>
		public event CancelEventHandler Opening;

		/// <summary>Raised when the drop-down has closed.</summary>
		public new event EventHandler Closed;

		/// <summary>Opens the drop-down at a point of the control it drops from.</summary>
		public void Show(Control owner, Point position)
		{
			var opening = new CancelEventArgs();
			Opening?.Invoke(this, opening);
			if (opening.Cancel)
				return;
			Location = owner.PointToScreen(position);
			Show(owner.FindForm());
		}

		/// <summary>Closes the drop-down (hidden, to be shown again).</summary>
		public new void Close()
		{
			Hide();
			Closed?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (Visible)
				Close();
		}
	}
}
