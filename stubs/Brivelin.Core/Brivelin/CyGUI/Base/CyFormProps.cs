// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A window's position, size, state and visibility, as stored in the configuration.</summary>
    [Serializable]
    public class CyFormProps
    {
        public Rectangle Bounds { get; set; }
        public FormWindowState WindowState { get; set; }
        public bool Visible { get; set; } = true;
    }
}
