// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Settings
{
    /// <summary>The display settings of a 3D view: display mode and background.</summary>
    [System.Serializable]
    public class ViewSettings : BaseProperties
    {
        public DisplayMode DisplayMode { get; set; } = DisplayMode.FullFeatured;
        public BackgroundMode BackgroundMode { get; set; } = BackgroundMode.Gradient;

        public void ApplyToViewMap(ViewMap3D viewMap)
        {
            if (viewMap != null)
            {
                viewMap.DisplayMode = DisplayMode;
                viewMap.BackgroundMode = BackgroundMode;
            }
        }
    }
}
