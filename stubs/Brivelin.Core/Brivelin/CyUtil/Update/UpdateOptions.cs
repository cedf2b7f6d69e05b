// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyUtil.Update
{
    /// <summary>The update settings, kept in the global configuration's category "Update".</summary>
    public class UpdateOptions
    {
        private const string CategoryName = "Update";

        private static CyConfigCategory Category
        {
            get { return GlobalConfig.Categories[CategoryName, true]; }
        }

        /// <summary>Where the update list is read from: a file path or a URI.</summary>
        public string UpdateListLocation
        {
            get { return Category.GetValue("UpdateListLocation", string.Empty); }
            set { Category.SetValue("UpdateListLocation", value); }
        }

        public bool ShouldCheckForUpdates
        {
            get { return Category.GetValue("ShouldCheckForUpdates", true); }
            set { Category.SetValue("ShouldCheckForUpdates", value); }
        }

        public bool ShouldShowNews
        {
            get { return Category.GetValue("ShouldShowNews", true); }
            set { Category.SetValue("ShouldShowNews", value); }
        }

        /// <summary>The date of the newest news item shown so far.</summary>
        public DateTime LastNewsDate
        {
            get { return Category.GetValue("LastNewsDate", DateTime.MinValue); }
            set { Category.SetValue("LastNewsDate", value); }
        }

        public void Save()
        {
            if (Category.Configuration != null)
                Category.Configuration.PersistChanges();
        }
    }
}
