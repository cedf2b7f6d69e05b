// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>A drop-down list whose items show an image before their text.</summary>
    public class ImageComboBox : ComboBox
    {
        public ImageComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                ImageComboBoxItem item = Items[e.Index] as ImageComboBoxItem;
                int x = e.Bounds.Left;
                if (item != null && item.Image != null)
                {
                    e.Graphics.DrawImage(item.Image, x, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
                    x += e.Bounds.Height + 2;
                }
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(x, e.Bounds.Top), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }
    }
}
