// Stand-in for the program's missing core framework.

namespace Brivelin.CyUtil.IO
{
    /// <summary>A folder of a search path list.</summary>
    public class PathListItem
    {
        /// <summary>A path that begins with the asterisk is relative to the default folders.</summary>
        public static bool IsRelativePath(string path)
        {
            return !string.IsNullOrEmpty(path) && path[0] == GlobalConfig.RelativePathAsteriskChar;
        }
    }
}
