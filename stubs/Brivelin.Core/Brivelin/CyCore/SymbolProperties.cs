// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>The properties of a symbol: its scale in x and y.</summary>
    [Serializable]
    public class SymbolProperties : BaseProperties
    {
        public double ScaleX { get; private set; } = 1.0;

        public double ScaleY { get; private set; } = 1.0;

        public void ApplyScaling(double scaleX, double scaleY)
        {
            ScaleX = scaleX;
            ScaleY = scaleY;
        }
    }
}
