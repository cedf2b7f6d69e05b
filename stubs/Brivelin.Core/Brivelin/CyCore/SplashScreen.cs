// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyUtil;

namespace Brivelin.CyCore
{
    /// <summary>The start-up window shown while the program loads.</summary>
    public static class SplashScreen
    {
        public static Form SplashForm { get; private set; }

        public static void ShowSplashScreen()
        {
            if (SplashForm != null)
            {
                return;
            }
            SplashForm = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                Size = new Size(400, 120),
                Text = Application.ProductName,
            };
            SplashForm.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = Application.ProductName });
            SplashForm.Show();
            System.Windows.Forms.Application.DoEvents();
        }

        public static void CloseForm()
        {
            if (SplashForm != null)
            {
                SplashForm.Close();
                SplashForm = null;
            }
        }
    }
}
