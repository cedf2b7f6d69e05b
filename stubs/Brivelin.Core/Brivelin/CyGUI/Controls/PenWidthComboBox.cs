// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>Chooses a pen width (1 to 10).</summary>
    public class PenWidthComboBox : ComboBox
    {
        public event EventHandler<PenWidthChangedEventArgs> PenWidthChanged;

        public PenWidthComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            for (int width = 1; width <= 10; width++)
                Items.Add(width);
            SelectedIndex = 0;
        }

        public float PenWidth
        {
            get { return SelectedItem is int ? (int)SelectedItem : 1; }
            set { SelectedItem = (int)Math.Max(1, Math.Min(10, Math.Round(value))); }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            PenWidthChanged?.Invoke(this, new PenWidthChangedEventArgs(PenWidth));
        }
    }
}
