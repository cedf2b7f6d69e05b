// Stand-in for the program's missing core framework.
using System.IO;

namespace Brivelin.CyUtil.IO
{
    /// <summary>A default folder of a file type, relative to a root folder.</summary>
    public class DefaultPathListItem
    {
        public DefaultPathListItem(string relativePath)
        {
            RelativePath = relativePath;
        }

        public string RelativePath { get; }

        /// <summary>The folder below the given root.</summary>
        public string GetSubPath(string root)
        {
            return Path.Combine(root ?? string.Empty, RelativePath);
        }
    }
}
