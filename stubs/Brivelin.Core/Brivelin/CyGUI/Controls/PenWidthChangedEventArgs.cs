// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Controls
{
    public class PenWidthChangedEventArgs : EventArgs
    {
        public PenWidthChangedEventArgs(float penWidth)
        {
            PenWidth = penWidth;
        }

        public float PenWidth { get; }
    }
}
