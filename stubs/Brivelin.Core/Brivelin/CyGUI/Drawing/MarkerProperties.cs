// Stand-in for the program's missing core framework.
using System;
using System.Drawing;

namespace Brivelin.CyGUI.Drawing
{
    /// <summary>How a point is marked.</summary>
    [Serializable]
    public class MarkerProperties
    {
        public Color MarkerColor { get; set; } = Color.Black;
    }
}
