// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// The program's dialog base: a form with OK, Cancel and the buttons its flags ask for. It initialises itself
	/// on load (OnInitDialog), asks OnFinishingDialog before it closes with OK or Cancel, and moves
	/// its data with UpdateDialogData on Apply.
	/// </summary>
	public class CyDialog : Form
	{
		/// <summary>
		/// Set while the dialog moves data between its controls and its model.
		/// </summary>
		protected bool updatingDialogData;

		private readonly ToolTip toolTips = new ToolTip();
		private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();

		public CyDialog() : this(DialogCreateFlags.StdButtons) { }

		public CyDialog(DialogCreateFlags flags)
		{
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			this.buttonPanel.Height = 32;
			this.buttonPanel.Name = "buttonPanel";
			// Every dialog has OK and Cancel; the flags add Apply, Help and a status bar.
			this.CancelButton = this.AddButton("btnCancel", "Cancel", DialogResult.Cancel);
			this.AcceptButton = this.AddButton("btnOK", "OK", DialogResult.OK);
			if ((flags & DialogCreateFlags.Apply) != 0)
			{
				Button apply = this.AddButton("btnApply", "Apply", DialogResult.None);
				apply.Click += delegate { this.UpdateDialogData(true); };
			}
			if ((flags & DialogCreateFlags.HelpButton) != 0)
			{
				this.HelpButton = true;
			}
			this.Controls.Add(this.buttonPanel);
			if ((flags & DialogCreateFlags.StatusBar) != 0)
			{
				StatusStrip statusBar = new StatusStrip();
				statusBar.Name = "statusBar";
				this.Controls.Add(statusBar);
			}
		}

		public ToolTip ToolTips
		{
			get { return this.toolTips; }
		}

		private Button AddButton(string name, string text, DialogResult result)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			if (result != DialogResult.None)
				button.Click += delegate { this.FinishDialog(result); };
			this.buttonPanel.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Ends the dialog with the result, unless OnFinishingDialog cancels.
		/// </summary>
		private void FinishDialog(DialogResult result)
		{
			CyFinishDialogEventArgs e = new CyFinishDialogEventArgs(result);
			this.OnFinishingDialog(this, e);
			if (e.Cancel)
				return;
			if (result == DialogResult.OK)
				this.UpdateDialogData(true);
			this.DialogResult = result;
			this.Close();
		}

		protected override void OnLoad(EventArgs e)
		{
			this.OnInitDialog(this, new CyInitDialogEventArgs());
			base.OnLoad(e);
		}

		protected virtual void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
		}

		protected virtual void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
		}

		protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			return UpdateDialogDataResult.None;
		}
	}
}
