// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.Settings
{
    /// <summary>The settings of a walkthrough: eye height and step.</summary>
    [System.Serializable]
    public class WalkthroughSettings : BaseProperties
    {
        public double EyeHeight { get; set; } = 1.7;
        public double Step { get; set; } = 0.5;

    }
}
