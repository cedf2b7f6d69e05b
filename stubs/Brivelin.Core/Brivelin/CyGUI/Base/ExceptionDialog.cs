// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>Shows a fatal error: a header and the message.</summary>
    public class ExceptionDialog : Form
    {
        public ExceptionDialog(string header, string message)
        {
            Text = header;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(480, 260);
            var text = new TextBox { Name = "message", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = message };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
