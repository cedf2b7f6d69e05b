// Stand-in for the program's missing core framework.
using System;
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Controls
{
    /// <summary>The options control of a tool that takes lengths and angles typed in: a length and an angle box; Enter
    /// in a box hands the typed value to the tool's SetCurrentLength or SetCurrentAngle (in the tool's units).</summary>
    public class ToolNumericInputControl : ToolOptionsControl
    {
        private readonly TextBox m_length = new TextBox { Name = "txtLength", Location = new System.Drawing.Point(6, 6) };
        private readonly TextBox m_angle = new TextBox { Name = "txtAngle", Location = new System.Drawing.Point(6, 32) };

        public ToolNumericInputControl(Tool parentTool) : base(parentTool)
        {
            m_length.KeyDown += (s, e) => Enter(e, m_length, "SetCurrentLength");
            m_angle.KeyDown += (s, e) => Enter(e, m_angle, "SetCurrentAngle");
            Controls.Add(m_length);
            Controls.Add(m_angle);
            Size = new System.Drawing.Size(120, 60);
        }

        public virtual double CurrentLength
        {
            get { return Value(m_length); }
            set { m_length.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        public virtual double CurrentAngle
        {
            get { return Value(m_angle); }
            set { m_angle.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        private static double Value(TextBox box)
        {
            double value;
            return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0.0;
        }

        /// <summary>The tools that take typed values share no base member for it: each names its public method after the
        /// value (016's numeric wall input), so the typed number is handed to the tool's method of that name.</summary>
        private void Enter(KeyEventArgs e, TextBox box, string method)
        {
            double value;
            if (e.KeyCode != Keys.Enter || ParentTool == null
                || !double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return;
            }
            var setter = ParentTool.GetType().GetMethod(method, new[] { typeof(double) });
            if (setter != null)
            {
                setter.Invoke(ParentTool, new object[] { value });
                e.Handled = true;
            }
        }
    }
}
