// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;
using System;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// The core's dialog: a fixed dialog form with OK and Cancel buttons below its content. When it
	/// closes it raises <see cref="FinishingDialog"/> with the result; a handler may cancel the closing.
	/// It initialises itself on load (OnInitDialog) and moves its data with UpdateDialogData on Apply
	/// and OK; its flags add Apply, Help and a status bar.
	/// </summary>
	public class CyDialog : Form
	{
		protected Button btnOK;
		protected Button btnCancel;
		private readonly FlowLayoutPanel buttonPanel;
		private CyDialogData dialogData;
		private readonly ToolTip toolTips = new ToolTip();

		/// <summary>Set while the dialog moves data between its controls and its model.</summary>
		protected bool updatingDialogData;

		/// <summary>The control that has the focus when the dialog opens.</summary>
		protected Control initiallyFocusedControl;

		public CyDialog()
		{
			btnOK = new Button();
			btnOK.Name = "btnOK";
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel = new Button();
			btnCancel.Name = "btnCancel";
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			buttonPanel = new FlowLayoutPanel();
			buttonPanel.Name = "buttonPanel";
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			buttonPanel.Height = 35;
			buttonPanel.Controls.Add(btnCancel);
			buttonPanel.Controls.Add(btnOK);
			Controls.Add(buttonPanel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public CyDialog(DialogCreateFlags flags)
			: this()
		{
			if ((flags & DialogCreateFlags.Apply) != 0)
			{
				Button btnApply = new Button();
				btnApply.Name = "btnApply";
				btnApply.Text = "Apply";
				btnApply.Click += delegate { UpdateDialogData(true); };
				buttonPanel.Controls.Add(btnApply);
			}
			if ((flags & DialogCreateFlags.HelpButton) != 0)
			{
				HelpButton = true;
			}
			if ((flags & DialogCreateFlags.StatusBar) != 0)
			{
				StatusStrip statusBar = new StatusStrip();
				statusBar.Name = "statusBar";
				Controls.Add(statusBar);
			}
		}

		public ToolTip ToolTips
		{
			get { return toolTips; }
		}

		/// <summary>The data handed to <see cref="ShowDialog(IWin32Window, CyDialogData)"/>.</summary>
		public CyDialogData DialogData
		{
			get { return dialogData; }
		}

		public event CyFinishDialogEventHandler FinishingDialog;

		/// <summary>Raised when the dialog initialises itself (on load).</summary>
		public event CyInitDialogEventHandler InitDialog;

		/// <summary>Raised after the dialog was closed.</summary>
		public event CyFinishDialogEventHandler FinishedDialog;

		/// <summary>Shows the dialog for <paramref name="data"/>, which it edits.</summary>
		public DialogResult ShowDialog(IWin32Window owner, CyDialogData data)
		{
			dialogData = data;
			if (data != null)
			{
				Text = data.DialogTitle;
			}
			return owner == null ? ShowDialog() : ShowDialog(owner);
		}

		/// <summary>The core's own small dialogs: one labelled field a row.</summary>
		internal void LayOutFields(Control[] controls, string[] labels)
		{
			for (int i = 0; i < controls.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.SetBounds(10, 14 + 30 * i, 90, 20);
				controls[i].SetBounds(110, 10 + 30 * i, 160, 24);
				Controls.Add(label);
				Controls.Add(controls[i]);
			}
			ClientSize = new Size(290, 130);
		}

		/// <summary>A colour button of the core's own dialogs: the colour dialog sets its back colour.</summary>
		internal void OnColorButtonClick(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = button.BackColor;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					button.BackColor = dialog.Color;
				}
			}
		}

		protected virtual void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			if (FinishingDialog != null)
			{
				FinishingDialog(sender, e);
			}
		}

		/// <summary>Fills the dialog's controls from its data (as a page does when it is shown).</summary>
		protected virtual void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
			if (InitDialog != null)
			{
				InitDialog(sender, e);
			}
			UpdateDialogData(false);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (FinishedDialog != null)
			{
				FinishedDialog(this, new CyFinishDialogEventArgs(DialogResult));
			}
		}

		protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			return UpdateDialogDataResult.None;
		}

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			if (initiallyFocusedControl != null)
			{
				initiallyFocusedControl.Focus();
			}
		}

		protected override void OnLoad(System.EventArgs e)
		{
			OnInitDialog(this, new CyInitDialogEventArgs());
			// The content was laid out for the client area above the buttons.
			ClientSize = new Size(ClientSize.Width, ClientSize.Height + buttonPanel.Height);
			base.OnLoad(e);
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
			}
			else if (args.Result == DialogResult.OK)
			{
				UpdateDialogData(true);
			}
		}

		/// <summary>A control of the dialog is changing a value (the value is taken when it has changed).</summary>
		protected virtual void OnDialogChanging(object sender, EventArgs e)
		{
		}

		/// <summary>The data the dialog shows and edits (the one handed to ShowDialog).</summary>
		public virtual CyDialogData Data
		{
			get { return dialogData; }
			set { dialogData = value; }
		}

        /// <summary>A control of the dialog changed a value.</summary>
        protected virtual void OnDialogChanged(object sender, EventArgs e)
        {
        }
	}
}
