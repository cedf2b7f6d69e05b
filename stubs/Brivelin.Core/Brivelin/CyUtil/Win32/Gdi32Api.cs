// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyUtil.Win32
{
    /// <summary>Drawing-context functions over the program's own windows.</summary>
    public static class Gdi32Api
    {
        /// <summary>The colour (Win32 RGB) of a pixel of the window whose context (<see cref="User32Api.GetDC"/>) is given, as the window draws itself; -1 (CLR_INVALID) outside it or for no window.</summary>
        public static int GetPixel(IntPtr hDC, int x, int y)
        {
            Control control = Control.FromHandle(hDC);
            if (control == null || x < 0 || y < 0 || x >= control.Width || y >= control.Height)
                return -1;
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                return ColorTranslator.ToWin32(bitmap.GetPixel(x, y));
            }
        }
    }
}
