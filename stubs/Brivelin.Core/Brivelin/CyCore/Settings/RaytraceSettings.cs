// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.Settings
{
    /// <summary>The settings of the ray tracer (rendering needs the CAD engine).</summary>
    [System.Serializable]
    public class RaytraceSettings : BaseProperties
    {
        public int Width { get; set; } = 800;
        public int Height { get; set; } = 600;

    }
}
