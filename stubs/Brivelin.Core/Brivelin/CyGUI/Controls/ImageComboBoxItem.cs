// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyGUI.Controls
{
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string text, Image image)
        {
            Text = text;
            Image = image;
        }

        public string Text { get; set; }

        public Image Image { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
