// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI
{
    /// <summary>A small window that shows the progress of a long job: a text and a bar.</summary>
    public class CyProgressDialog : Form
    {
        private readonly Label m_text = new Label { Dock = DockStyle.Top, Height = 30 };
        private readonly ProgressBar m_bar = new ProgressBar { Dock = DockStyle.Top };

        public CyProgressDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 60);
            Controls.Add(m_bar);
            Controls.Add(m_text);
        }

        public string OverallText
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }

        public int OverallMaximum
        {
            get { return m_bar.Maximum; }
            set { m_bar.Maximum = value; }
        }

        public int OverallValue
        {
            get { return m_bar.Value; }
            set { m_bar.Value = Math.Min(value, m_bar.Maximum); }
        }

        /// <summary>Whether a second bar (for the single steps) is shown; this dialog has the overall bar only.</summary>
        public bool ShowBothBars { get; set; }
    }
}
