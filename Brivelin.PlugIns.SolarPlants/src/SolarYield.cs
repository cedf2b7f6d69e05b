/*
 * Holds a solar yield as a min–max range of floats, giving its midpoint and a tooltip built from a
 * resource format string; Empty is the all-zero range.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Brivelin.PlugIns.SolarPlants.Resources;

namespace Brivelin.PlugIns.SolarPlants
{
    internal struct SolarYield
    {
        private readonly float min;
        private readonly float max;

        public SolarYield(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        public float Mid()
        {
            return 0.5f*(min + max);
        }

        public string ToolTipText()
        {
            // Both bounds are scaled by 0.001 and truncated toward zero, so 1500 shows as 1.
            return string.Format(Strings.strToolTipText, (int) (0.001f*min), (int) (0.001f*max));
        }

        public static SolarYield Empty = new SolarYield(0.0f, 0.0f);

    }
}
