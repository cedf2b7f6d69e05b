// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>A file path with a button that opens the file dialog.</summary>
    public class FilePicker : UserControl
    {
        private readonly TextBox txtPath = new TextBox { Dock = DockStyle.Fill };
        private readonly Button btnBrowse = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };

        public event EventHandler PathChanged;

        public FilePicker()
        {
            Controls.Add(txtPath);
            Controls.Add(btnBrowse);
            txtPath.TextChanged += (s, e) => PathChanged?.Invoke(this, EventArgs.Empty);
            btnBrowse.Click += OnBrowse;
        }

        public string Filter { get; set; }

        /// <summary>The registered file type the picker offers.</summary>
        public Brivelin.CyUtil.IO.CyFileType FileType { get; set; }

        public string Path
        {
            get { return txtPath.Text; }
            set { txtPath.Text = value ?? string.Empty; }
        }

        private void OnBrowse(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Filter ?? string.Empty, FileName = Path })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Path = dialog.FileName;
            }
        }
    }
}
