// Stand-in for the program's missing core framework.
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Settings
{
    /// <summary>The folders objects and textures are searched in.</summary>
    public class PathSettings
    {
        public DefaultPathList ObjectPaths { get; } = new DefaultPathList("Objects");

        public DefaultPathList TexturePaths { get; } = new DefaultPathList("Textures");
    }
}
