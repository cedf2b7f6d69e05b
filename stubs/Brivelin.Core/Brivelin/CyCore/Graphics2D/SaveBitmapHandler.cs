// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Saves a picture of a 2D view: asks for the file and writes the view's panel as a PNG.</summary>
    public class SaveBitmapHandler
    {
        private readonly IView m_view;

        public SaveBitmapHandler(IView view)
        {
            m_view = view;
        }

        public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags)
        {
            using (var dialog = new SaveFileDialog { Filter = "PNG|*.png" })
            {
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    Save(dialog.FileName);
                }
                return result;
            }
        }

        public void Save(string fileName)
        {
            Control control = m_view.ViewMap.ViewControl;
            using (var bitmap = new Bitmap(System.Math.Max(1, control.Width), System.Math.Max(1, control.Height)))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                bitmap.Save(fileName, ImageFormat.Png);
            }
        }
    }
}
