// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyPlugIn;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>An entry that a plug-in adds to one of the main menus.</summary>
    public class PlugInMenuEntry
    {
        public PlugInMenuEntry(IPlugIn plugIn, string name, MenuCategories category, SubMenuCategories subCategory)
            : this(plugIn, name, category, subCategory, null, -1, null)
        {
        }

        public PlugInMenuEntry(IPlugIn plugIn, string name, MenuCategories category, SubMenuCategories subCategory,
                               MenuEntryEventHandler eventHandler)
            : this(plugIn, name, category, subCategory, eventHandler, -1, null)
        {
        }

        public PlugInMenuEntry(IPlugIn plugIn, string name, MenuCategories category, SubMenuCategories subCategory,
                               MenuEntryEventHandler eventHandler, int plugInIndex)
            : this(plugIn, name, category, subCategory, eventHandler, plugInIndex, null)
        {
        }

        public PlugInMenuEntry(IPlugIn plugIn, string name, MenuCategories category, SubMenuCategories subCategory,
                               MenuEntryEventHandler eventHandler, int plugInIndex, Image image)
        {
            PlugIn = plugIn;
            Name = name;
            Category = category;
            SubCategory = subCategory;
            EventHandler = eventHandler;
            PlugInIndex = plugInIndex;
            Image = image;
        }

        public IPlugIn PlugIn { get; }
        public string Name { get; set; }
        public MenuCategories Category { get; set; }
        public SubMenuCategories SubCategory { get; set; }
        public MenuEntryEventHandler EventHandler { get; set; }
        public int PlugInIndex { get; }
        public Image Image { get; }
        public int ImageIndex { get; set; } = -1;
        public int EntryIndex { get; set; } = -1;
        public bool IsCheckable { get; set; }

        /// <summary>When the entry is enabled.</summary>
        public MenuEntryActivation Activate { get; set; }
        public List<PlugInMenuEntry> SubEntries { get; set; }

        /// <summary>Tool key of the entry: the plug-in, the entry name and its index.</summary>
        public string Key
        {
            get { return string.Format("{0}|{1}|{2}", PlugIn, Name, PlugInIndex); }
        }
    }
}
