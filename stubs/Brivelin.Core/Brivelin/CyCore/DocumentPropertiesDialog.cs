// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>Shows and edits a document's properties (title, author, comment).</summary>
    public class DocumentPropertiesDialog : Form
    {
        private static readonly string[] s_keys = { "Title", "Author", "Comment" };
        private readonly Document m_document;
        private readonly TextBox[] m_boxes = new TextBox[s_keys.Length];

        public DocumentPropertiesDialog(Document document)
        {
            m_document = document;
            Text = document.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 40 + 28 * s_keys.Length + 40);
            for (int i = 0; i < s_keys.Length; i++)
            {
                string value;
                document.Properties.TryGetValue(s_keys[i], out value);
                Controls.Add(new Label { Text = s_keys[i], Location = new Point(12, 15 + 28 * i), Size = new Size(80, 20) });
                m_boxes[i] = new TextBox { Name = s_keys[i], Text = value ?? string.Empty, Location = new Point(100, 12 + 28 * i), Size = new Size(208, 20) };
                Controls.Add(m_boxes[i]);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, ClientSize.Height - 36) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(234, ClientSize.Height - 36) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                for (int i = 0; i < s_keys.Length; i++)
                {
                    m_document.Properties[s_keys[i]] = m_boxes[i].Text;
                }
                m_document.Modified = true;
            }
            base.OnFormClosing(e);
        }
    }
}
