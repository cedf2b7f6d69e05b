// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI
{
	/// <summary>
	/// A modeless progress window: an overall bar with its text, a sub text and an optional cancel
	/// button that raises CancelClicked.
	/// </summary>
	public class CyProgressDialog : Form
	{
		private readonly Label overallLabel = new Label { Dock = DockStyle.Top, Height = 20 };
		private readonly ProgressBar overallBar = new ProgressBar { Dock = DockStyle.Top, Height = 20 };
		private readonly Label subLabel = new Label { Dock = DockStyle.Top, Height = 20 };
		private readonly ProgressBar subBar = new ProgressBar { Dock = DockStyle.Top, Height = 20 };
		private readonly Button cancelButton = new Button { Dock = DockStyle.Bottom, Text = "Cancel", Visible = false };

		public event EventHandler CancelClicked;

		public CyProgressDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			ClientSize = new Size(360, 110);
			Controls.Add(cancelButton);
			Controls.Add(subBar);
			Controls.Add(subLabel);
			Controls.Add(overallBar);
			Controls.Add(overallLabel);
			cancelButton.Click += delegate
			{
				if (CancelClicked != null)
					CancelClicked(this, EventArgs.Empty);
			};
		}

		public bool ShowBothBars
		{
			get { return subBar.Visible; }
			set { subBar.Visible = value; }
		}

		public int OverallMaximum
		{
			get { return overallBar.Maximum; }
			set { overallBar.Maximum = value; }
		}

		public int OverallValue
		{
			get { return overallBar.Value; }
			set { overallBar.Value = Math.Min(value, overallBar.Maximum); }
		}

		public string OverallText
		{
			get { return overallLabel.Text; }
			set { overallLabel.Text = value; }
		}

		public string SubText
		{
			get { return subLabel.Text; }
			set { subLabel.Text = value; }
		}

		public void SetCancelButtonVisible()
		{
			cancelButton.Visible = true;
		}

	}
}
