// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls.ColorSelection
{
    /// <summary>Shows a colour; a click opens the colour dialog.</summary>
    public class ColorSelector : Button
    {
        public event EventHandler ColorChanged;

        public Color Color
        {
            get { return BackColor; }
            set
            {
                if (BackColor != value)
                {
                    BackColor = value;
                    ColorChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog { Color = Color })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Color = dialog.Color;
            }
        }
    }
}
