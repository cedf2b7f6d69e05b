// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Shows a preview of fill properties.</summary>
    public class FillPropertiesPreview : PropertiesPreview
    {
        public HatchFillProperties FillProperties { get; set; }
    }
}
