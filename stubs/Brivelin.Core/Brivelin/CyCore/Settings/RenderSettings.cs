// Stand-in for the program's missing core framework.
using System.Drawing.Imaging;

namespace Brivelin.CyCore.Settings
{
    /// <summary>How a view is rendered into an image: its file format and size in pixels.</summary>
    public class RenderSettings
    {
        public ImageFormat CurrentFileFormat { get; set; } = ImageFormat.Png;

        public int ImageWidth { get; set; }

        public int ImageHeight { get; set; }
    }
}
