// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Update
{
    public enum UpdateKind
    {
        Update,
        AddOn,
        PlugIn
    }

    /// <summary>One entry of the update list: a version of an assembly that can be had.</summary>
    public class UpdateItem
    {
        public UpdateKind Kind { get; set; }

        /// <summary>The assembly's name.</summary>
        public string Name { get; set; }

        public string Text { get; set; }

        public string Url { get; set; }

        public Version Version { get; set; }

        /// <summary>The version installed here; null when it is not installed.</summary>
        public Version InstalledVersion { get; set; }

        /// <summary>True when the item is not installed, or installed in an older version.</summary>
        public bool IsNewer
        {
            get { return InstalledVersion == null || Version > InstalledVersion; }
        }
    }

    /// <summary>One news item of the update list.</summary>
    public class NewsItem
    {
        public DateTime Date { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }
    }
}
