// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A ribbon group a plug-in fills with menu entries.</summary>
    public class RibbonGroupData
    {
        public RibbonGroupData(string groupId)
        {
            GroupId = groupId;
        }

        public string GroupId { get; private set; }

        public string GroupText { get; set; }

        public MenuEntryList MenuEntries { get; } = new MenuEntryList();

        /// <summary>Plug-in menu entries of the group.</summary>
        public System.Collections.Generic.List<PlugInMenuEntry> PlugInMenuEntries { get; } = new System.Collections.Generic.List<PlugInMenuEntry>();

        /// <summary>Tools of the group.</summary>
        public ToolsDataList ToolsDataList { get; } = new ToolsDataList();

        /// <summary>True when the group's tools need an open document.</summary>
        public bool DocumentRelated { get; set; }

        /// <summary>The entry whose id is the tool key, or null.</summary>
        public MenuEntry FindMenuEntry(string key)
        {
            return MenuEntries.Find(e => e.EntryID.ToString() == key);
        }

        /// <summary>The plug-in menu entry of the tool key, or null.</summary>
        public PlugInMenuEntry FindPlugInMenuEntry(string key)
        {
            return PlugInMenuEntries.Find(e => e.Key == key);
        }
    }
}
