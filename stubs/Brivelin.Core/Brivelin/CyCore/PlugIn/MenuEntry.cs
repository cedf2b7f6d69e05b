// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>One entry of a plug-in's menu (and of its ribbon groups).</summary>
    public class MenuEntry
    {
        public MenuEntry(Guid entryID)
        {
            EntryID = entryID;
        }

        public Guid EntryID { get; private set; }

        public string Text { get; set; }

        public int ImageIndex { get; set; } = -1;

        public bool FirstInGroup { get; set; }

        /// <summary>True when the entry is only enabled while a document is open.</summary>
        public bool DocumentRelated { get; set; }

        public MenuEntryClickEventHandler ClickHandler { get; set; }

        /// <summary>Kind of entry: a button, a state button or a sub-menu.</summary>
        public enum EntryType
        {
            Button,
            StateButton,
            Menu,
        }

        public EntryType MenuEntryType { get; set; }

        /// <summary>For a state button: checked when the menu is built.</summary>
        public bool InitiallyChecked { get; set; }

        /// <summary>For a sub-menu: its entries.</summary>
        public MenuEntryList SubMenuEntries { get; set; } = new MenuEntryList();
    }
}
