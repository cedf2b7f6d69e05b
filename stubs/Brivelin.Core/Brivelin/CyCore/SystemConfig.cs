// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>The display the main window runs on.</summary>
    public static class SystemConfig
    {
        public static Form MainForm { get; private set; }

        public static void Initialize(Form mainForm)
        {
            MainForm = mainForm;
        }

        /// <summary>The display settings changed: the views are redrawn.</summary>
        public static void OnDisplayChanged(Form mainForm)
        {
            mainForm.Invalidate(true);
        }

        public static void OnDwmCompositionChanged()
        {
            if (MainForm != null)
            {
                MainForm.Invalidate(true);
            }
        }
    }
}
