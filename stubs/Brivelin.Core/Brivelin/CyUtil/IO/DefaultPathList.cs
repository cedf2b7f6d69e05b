// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.IO;

namespace Brivelin.CyUtil.IO
{
    /// <summary>The default folders of a file type; the first is the default one.</summary>
    public class DefaultPathList : List<DefaultPathListItem>
    {
        public DefaultPathList(string relativePath)
        {
            Add(new DefaultPathListItem(relativePath));
        }

        public DefaultPathListItem GetDefaultPathListItem()
        {
            return this[0];
        }

        /// <summary>The default folder below the program's data folder.</summary>
        public string GetDefaultPath()
        {
            return GetDefaultPathListItem().GetSubPath(GlobalConfig.AppDataPath);
        }

        /// <summary>The path marked relative ("*\\file") when it lies below the default folder, else null.</summary>
        public string GetRelativePath(string path)
        {
            string folder = GetDefaultPath().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path != null && path.StartsWith(folder) ? GlobalConfig.RelativePathAsteriskChar + @"\" + path.Substring(folder.Length) : null;
        }

        /// <summary>A path marked relative ("*\\file") below the default folder; any other path as it is.</summary>
        public string GetAbsolutePath(string path)
        {
            if (!PathListItem.IsRelativePath(path))
                return path;
            return Path.Combine(GetDefaultPath(), path.Substring(1).TrimStart('\\', '/'));
        }
    }
}
