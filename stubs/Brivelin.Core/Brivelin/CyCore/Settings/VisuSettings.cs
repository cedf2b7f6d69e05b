// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Settings
{
    /// <summary>The settings of the 3D views: display, snap, sun, ray tracer and walkthrough.</summary>
    public class VisuSettings
    {
        /// <summary>The settings, with the values the user's configuration keeps.</summary>
        public VisuSettings()
        {
            SettingsConfig.Read(this, "VisuSettings");
        }

        public ViewSettings View { get; } = new ViewSettings { ObjectName = "View" };
        public Snap3dSettings Snap3d { get; } = new Snap3dSettings { ObjectName = "Snap" };
        public SunAndMoonData SunAndMoon { get; } = new SunAndMoonData { ObjectName = "Sun" };
        public RaytraceSettings Raytrace { get; } = new RaytraceSettings { ObjectName = "Raytrace" };
        public WalkthroughSettings Walkthrough { get; } = new WalkthroughSettings { ObjectName = "Walkthrough" };

        public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags)
        {
            SettingsConfig.MakeExpandable(this);
            using (var dialog = new PropertiesDialog(this, "3D"))
            {
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    SettingsConfig.Write(this, "VisuSettings");
                return result;
            }
        }
    }
}
