// Stand-in for the program's missing core framework.
using System;
using System.Drawing;

namespace Brivelin.CyCore.Hatchures
{
    /// <summary>How an area is filled in a 2D view: its colour.</summary>
    [Serializable]
    public class HatchFillProperties
    {
        public Color FillColor { get; set; } = Color.LightGray;
    }
}
