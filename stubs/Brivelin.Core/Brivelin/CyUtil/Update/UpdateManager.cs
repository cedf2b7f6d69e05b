// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Brivelin.CyUtil.Update
{
    /// <summary>
    /// Checks for updates, add-ons, plug-ins and news. There is no update server: the update list is
    /// read from the location the setting UpdateListLocation names (a local file), an XML file
    /// &lt;UpdateList&gt; with elements &lt;Update|AddOn|PlugIn name="assembly" version="1.2.3.4" text="" url=""/&gt;
    /// and &lt;News date="yyyy-MM-dd" title=""&gt;text&lt;/News&gt;. Each version is compared with the
    /// version of the assembly installed here.
    /// </summary>
    public static class UpdateManager
    {
        private static readonly List<UpdateItem> _items = new List<UpdateItem>();
        private static readonly List<NewsItem> _news = new List<NewsItem>();

        public static UpdateOptions Options { get; private set; }

        /// <summary>True when an update list location is set.</summary>
        public static bool IsAvailable
        {
            get { return Options != null && !string.IsNullOrEmpty(Options.UpdateListLocation); }
        }

        /// <summary>Never set: the stand-in installs nothing, so the program need not end for an installer.</summary>
        public static bool ShutDownApp
        {
            get { return false; }
        }

        /// <summary>The entries of the list last read, with the installed versions.</summary>
        public static IList<UpdateItem> Items
        {
            get { return _items.AsReadOnly(); }
        }

        public static IList<NewsItem> News
        {
            get { return _news.AsReadOnly(); }
        }

        /// <summary>The time of the last check that read the list; DateTime.MinValue before the first.</summary>
        public static DateTime LastCheck { get; private set; }

        /// <summary>The error of the last check; null when it succeeded.</summary>
        public static string LastError { get; private set; }

        /// <summary>True when the list last read has news newer than the news shown so far.</summary>
        public static bool NewsAvailable
        {
            get { return _news.Any(n => n.Date > Options.LastNewsDate); }
        }

        public static void Initialize()
        {
            Options = new UpdateOptions();
        }

        /// <summary>Reads the update list and compares its versions with the installed ones.</summary>
        public static bool CheckForUpdates(bool silent)
        {
            if (!ReadList(silent))
                return false;
            CheckLocally(silent);
            return true;
        }

        /// <summary>Compares the list last read with the installed versions again, without reading it.</summary>
        public static void CheckLocally(bool silent)
        {
            foreach (UpdateItem item in _items)
                item.InstalledVersion = FindInstalledVersion(item.Name);
        }

        /// <summary>Reads the update list for its news.</summary>
        public static bool CheckForNews(bool silent)
        {
            return ReadList(silent);
        }

        private static bool ReadList(bool silent)
        {
            if (Options == null)
                Initialize();
            LastError = null;
            try
            {
                if (!IsAvailable)
                    throw new InvalidOperationException("No update list location is set.");
                XElement root = XDocument.Load(Options.UpdateListLocation).Root;
                var items = new List<UpdateItem>();
                foreach (XElement element in root.Elements())
                {
                    UpdateKind kind;
                    if (element.Name.LocalName == "News")
                        continue;
                    if (!Enum.TryParse(element.Name.LocalName, out kind))
                        throw new FormatException("Unknown entry <" + element.Name.LocalName + "> in the update list.");
                    items.Add(new UpdateItem
                    {
                        Kind = kind,
                        Name = (string)element.Attribute("name"),
                        Version = new Version((string)element.Attribute("version")),
                        Text = (string)element.Attribute("text") ?? (string)element.Attribute("name"),
                        Url = (string)element.Attribute("url"),
                    });
                }
                List<NewsItem> news = root.Elements("News").Select(n => new NewsItem
                {
                    Date = DateTime.ParseExact((string)n.Attribute("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                    Title = (string)n.Attribute("title"),
                    Text = n.Value.Trim(),
                }).OrderByDescending(n => n.Date).ToList();
                _items.Clear();
                _items.AddRange(items);
                _news.Clear();
                _news.AddRange(news);
                LastCheck = DateTime.Now;
                return true;
            }
            catch (Exception exception)
            {
                LastError = exception.Message;
                Logging.Log(typeof(UpdateManager).FullName, exception);
                return false;
            }
        }

        /// <summary>The version of the assembly of that name: loaded, or found in the program's folder.</summary>
        private static Version FindInstalledVersion(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AssemblyName assemblyName = assembly.GetName();
                if (string.Equals(assemblyName.Name, name, StringComparison.OrdinalIgnoreCase))
                    return assemblyName.Version;
            }
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, name + ".*", SearchOption.AllDirectories))
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if ((extension == ".dll" || extension == ".exe") && string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
                    return AssemblyName.GetAssemblyName(file).Version;
            }
            return null;
        }
    }
}
