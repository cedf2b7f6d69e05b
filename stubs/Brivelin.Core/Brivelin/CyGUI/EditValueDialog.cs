// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Brivelin.CyGUI
{
    /// <summary>A dialog that asks for one number, with a description above it.</summary>
    public class EditValueDialog : Form
    {
        private readonly Label m_description = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly TextBox m_value = new TextBox { Name = "txtValue", Dock = DockStyle.Top };

        public EditValueDialog(double value)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(m_value);
            Controls.Add(m_description);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(300, 130);
            m_value.Text = value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>The dialog's title.</summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The kind of number asked for (a length, an angle ...).</summary>
        public Controls.NumericValueType ValueType { get; set; }

        public string Description
        {
            get { return m_description.Text; }
            set { m_description.Text = value; }
        }

        /// <summary>The number entered (0 when the text is no number).</summary>

        public double CurrentValue
        {
            get
            {
                double value;
                return double.TryParse(m_value.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0.0;
            }
        }
    }
}
