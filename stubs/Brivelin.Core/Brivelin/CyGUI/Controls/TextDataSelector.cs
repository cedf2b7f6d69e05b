// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>Edits the height of a text's letters (the font and placement choices need the core's text engine).</summary>
    public class TextDataSelector : UserControl
    {
        private readonly NumericUpDown height = new NumericUpDown { Name = "height", Left = 8, Top = 8, DecimalPlaces = 2, Maximum = 1000 };
        private TextData textData;

        public TextDataSelector()
        {
            Controls.Add(height);
            height.ValueChanged += delegate
            {
                if (textData != null)
                    textData.WorldHeight = (double)height.Value;
            };
        }

        public TextData TextData
        {
            get { return textData; }
            set
            {
                textData = null;
                if (value != null)
                    height.Value = (decimal)value.WorldHeight;
                textData = value;
            }
        }

        /// <summary>Whether the placement fields are offered.</summary>
        public bool TextPositionControlsEnabled { get; set; }
    }
}
