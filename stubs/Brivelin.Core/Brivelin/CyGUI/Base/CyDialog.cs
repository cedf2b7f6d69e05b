// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// The program's dialog base: a form with OK, Cancel and the buttons its flags ask for. It initialises itself
	/// on load (OnInitDialog), asks OnFinishingDialog before it closes (a cancelled finish keeps it open),
	/// moves its data with UpdateDialogData on OK and Apply, and focuses initiallyFocusedControl when shown.
	/// </summary>
	public class CyDialog : Form
	{
		protected Button btnOK;
		protected Button btnCancel;
		protected bool updatingDialogData;
		/// <summary>The control that has the focus when the dialog opens.</summary>
		protected Control initiallyFocusedControl;

		private readonly ToolTip toolTips = new ToolTip();
		private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
		private CyDialogData dialogData;

		public CyDialog() : this(DialogCreateFlags.StdButtons) { }

		public CyDialog(DialogCreateFlags flags)
		{
			buttonPanel.Name = "buttonPanel";
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			buttonPanel.Height = 35;
			// Every dialog has OK and Cancel; the flags add Apply, Help and a status bar.
			btnCancel = AddButton("btnCancel", "Cancel", DialogResult.Cancel);
			btnOK = AddButton("btnOK", "OK", DialogResult.OK);
			if ((flags & DialogCreateFlags.Apply) != 0)
			{
				Button apply = AddButton("btnApply", "Apply", DialogResult.None);
				apply.Click += delegate { UpdateDialogData(true); };
			}
			if ((flags & DialogCreateFlags.HelpButton) != 0)
			{
				HelpButton = true;
			}
			Controls.Add(buttonPanel);
			if ((flags & DialogCreateFlags.StatusBar) != 0)
			{
				StatusStrip statusBar = new StatusStrip();
				statusBar.Name = "statusBar";
				Controls.Add(statusBar);
			}
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public CyDialogData DialogData
		{
			get { return dialogData; }
		}

		public ToolTip ToolTips
		{
			get { return toolTips; }
		}

		public event CyFinishDialogEventHandler FinishingDialog;

		public DialogResult ShowDialog(IWin32Window owner, CyDialogData data)
		{
			dialogData = data;
			if (data != null)
			{
				Text = data.DialogTitle;
			}
			return owner == null ? ShowDialog() : ShowDialog(owner);
		}

		private Button AddButton(string name, string text, DialogResult result)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.DialogResult = result;
			if (result != DialogResult.None)
			{
				// A modal dialog closes by the button's DialogResult; one shown modeless is closed here.
				button.Click += delegate
				{
					if (!Modal)
					{
						DialogResult = result;
						Close();
					}
				};
			}
			buttonPanel.Controls.Add(button);
			return button;
		}

		protected virtual void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
		}

		protected virtual void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			if (FinishingDialog != null)
			{
				FinishingDialog(sender, e);
			}
		}

		protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			return UpdateDialogDataResult.None;
		}

		protected override void OnLoad(EventArgs e)
		{
			OnInitDialog(this, new CyInitDialogEventArgs());
			// The content was laid out for the client area above the buttons.
			ClientSize = new Size(ClientSize.Width, ClientSize.Height + buttonPanel.Height);
			base.OnLoad(e);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (initiallyFocusedControl != null)
			{
				initiallyFocusedControl.Focus();
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.Cancel)
			{
				return;
			}
			CyFinishDialogEventArgs args = new CyFinishDialogEventArgs(DialogResult == DialogResult.None ? DialogResult.Cancel : DialogResult);
			OnFinishingDialog(this, args);
			if (args.Cancel)
			{
				e.Cancel = true;
				DialogResult = DialogResult.None;
				return;
			}
			if (DialogResult == DialogResult.OK)
			{
				UpdateDialogData(true);
			}
		}
	}
}
