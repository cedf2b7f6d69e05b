// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyCore.Settings
{
    /// <summary>The sun's position (date, time, place) for the shadows of a 3D view (shading needs the CAD engine).</summary>
    [Serializable]
    public class SunAndMoonData : BaseProperties
    {
        public DateTime Time { get; set; } = new DateTime(2000, 6, 21, 12, 0, 0);
        public double Latitude { get; set; } = 50.0;
        public double Longitude { get; set; } = 8.0;

        /// <summary>Lights the 3D view by the sun of the time and place.</summary>
        public void ApplyToViewMap(ViewMap3D viewMap)
        {
            // Rendering: lighting a 3D view is the renderer's; the stand-in's 3D views are not lit.
        }
    }
}
