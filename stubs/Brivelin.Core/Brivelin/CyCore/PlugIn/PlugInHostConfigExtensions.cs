// Stand-in for the program's missing core framework.
using Brivelin.CyPlugIn;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>The host's registration of a plug-in's configuration.</summary>
    public static class PlugInHostConfigExtensions
    {
        /// <summary>The plug-in's category of the user configuration, under the plug-in's name (made when missing).</summary>
        public static CyUtil.Configuration.CyConfigCategory RegisterConfigCategory(this IPlugInHost host, IPlugIn plugIn)
        {
            return CyUtil.GlobalConfig.Categories[plugIn.Name, true];
        }
    }
}
