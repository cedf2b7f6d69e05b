// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyCore.Export
{
    /// <summary>The settings of a report on a report's page: the file it is written to, with a button to choose it.</summary>
    public class ReportDataControl : UserControl
    {
        private readonly TextBox fileName = new TextBox { Name = "fileName", Left = 8, Top = 8, Width = 200, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
        private readonly Button browse = new Button { Name = "browse", Text = "...", Top = 7, Width = 32, Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private ReportData reportSettings;

        public ReportDataControl()
        {
            // Sized to hold the box and its button before they are anchored, so that they keep inside it as it grows.
            Size = new System.Drawing.Size(256, 38);
            browse.Left = fileName.Right + 8;
            Controls.Add(fileName);
            Controls.Add(browse);
            fileName.TextChanged += delegate
            {
                if (reportSettings != null)
                    reportSettings.FileName = fileName.Text;
            };
            browse.Click += delegate
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = fileName.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        fileName.Text = dialog.FileName;
                }
            };
        }

        /// <summary>The report data whose file the control shows and sets.</summary>
        public ReportData ReportSettings
        {
            get { return reportSettings; }
            set
            {
                reportSettings = null;
                fileName.Text = value != null ? value.FileName : string.Empty;
                reportSettings = value;
            }
        }
    }
}
