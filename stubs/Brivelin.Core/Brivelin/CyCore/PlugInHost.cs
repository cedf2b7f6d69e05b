// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;

namespace Brivelin.CyCore
{
    /// <summary>
    /// What the plug-ins register with: the main window's tools, menus and ribbon (handed on to the
    /// IMDIParent) and the application's registries.
    /// </summary>
    public class PlugInHost : IPlugInHost
    {
        /// <summary>Raised when the application is about to close; a handler may cancel.</summary>
        public event ApplicationClosingEventHandler ApplicationClosing;

        private static IMDIParent MDIParent
        {
            get
            {
                if (Application.MDIParent == null)
                {
                    throw new InvalidOperationException("The main window is not created yet.");
                }
                return Application.MDIParent;
            }
        }

        internal void OnApplicationClosing(CancelEventArgs e)
        {
            var handler = ApplicationClosing;
            if (handler != null)
            {
                handler(e);
            }
        }

        public void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage, string ribbonTabKey, string ribbonGroupKey)
        {
            MDIParent.PlugInMenubarAddMenu(menuID, menuText, menuImage, ribbonTabKey, ribbonGroupKey);
        }

        public void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList)
        {
            MDIParent.PlugInMenubarAddMenuEntries(menuID, entryImages, menuEntryList);
        }

        public void AddRibbonTabWithGroupsAndTools(RibbonTabData ribbonTabData)
        {
            MDIParent.AddRibbonTabWithExistingTools(ribbonTabData);
        }

        public void CategoryAddTools(CategoryToolsData categoryToolData, ApplicationRibbonTabs ribbonTab, string ribbonGroupKey)
        {
            MDIParent.CategoryAddTools(categoryToolData, ribbonTab, ribbonGroupKey);
        }

        public void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData, ApplicationRibbonTabs ribbon, string ribbonGroupKey)
        {
            MDIParent.CategoryAddTool(categoryID, parentToolID, toolImages, toolData, ribbon, ribbonGroupKey);
        }

        public void CategoryUpdateTool(ToolsData toolsData)
        {
            MDIParent.CategoryUpdateTool(toolsData);
        }

        public void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup)
        {
            MDIParent.ModificationToolbarAddTool(categoryName, categoryImageIndex, categoryImages, tool, ribbon, ribbonGroup);
        }

        public void ToolbarAddTools(ToolbarToolsData toolbarToolsData)
        {
            MDIParent.ToolbarAddTools(toolbarToolsData);
        }

        public void QuickAccessToolBarAddExistingTools(Guid key)
        {
            MDIParent.QuickAccessToolBarAddExistingTools(key);
        }

        public void RibbonTabAddExistingTool(string toolKey, string ribbonTabKey, string ribbonGroupKey)
        {
            MDIParent.RibbonTabAddExistingTool(toolKey, ribbonTabKey, ribbonGroupKey);
        }

        public void RibbonTabAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup, bool createSubMenu)
        {
            MDIParent.RibbonTabAddTool(categoryName, categoryImageIndex, categoryImages, tool, ribbon, ribbonGroup, createSubMenu);
        }

        public void RibbonToolAddPopupMenu(ImageList imageList, ToolsData tool, string parentToolId, bool cretaSubPopupMenus = false)
        {
            MDIParent.RibbonToolAddPopupMenu(imageList, tool, parentToolId, cretaSubPopupMenus);
        }

        public void RibbonTabAddGroup(string ribbonTabKey, RibbonGroupData newGroup, ImageList imageList)
        {
            MDIParent.RibbonTabAddGroup(ribbonTabKey, newGroup, imageList);
        }

        public void MenuAddEntry(PlugInMenuEntry menuEntry)
        {
            // The window's menus take the file, view, settings, output and help entries. The "New" folder of
            // the file menu is the menu's root (an entry's index puts it beside "New"); the plug-ins' entries
            // go to the help menu's plug-in folder; the 3D view's settings go to the view menu (which makes a
            // checkable entry a state button found by the entry's key).
            if (menuEntry != null && menuEntry.Category == MenuCategories.FileMenu && menuEntry.SubCategory == SubMenuCategories.New)
            {
                menuEntry.SubCategory = SubMenuCategories.FileMenuRoot;
            }
            else if (menuEntry != null && menuEntry.Category == MenuCategories.PlugIns)
            {
                menuEntry.Category = MenuCategories.HelpMenu;
                menuEntry.SubCategory = SubMenuCategories.HelpMenuPlugIns;
            }
            else if (menuEntry != null && menuEntry.Category == MenuCategories.View3D && menuEntry.SubCategory == SubMenuCategories.View3D_ViewSettings)
            {
                menuEntry.Category = MenuCategories.ViewMenu;
                menuEntry.SubCategory = SubMenuCategories.ViewMenuRoot;
            }
            // The other categories (add-ins, model, statistics, document, 3D view) are menus of the plug-in
            // menu bar: an entry with sub-entries is a menu of its own holding them, any other entry goes
            // into the menu of its category.
            if (menuEntry != null && Array.IndexOf(s_plugInMenubarCategories, menuEntry.Category) >= 0)
            {
                bool ownMenu = menuEntry.SubEntries != null;
                string menuText = ownMenu ? menuEntry.Name : ResourceHelper.GetString(menuEntry.Category.ToString());
                Guid menuID = ownMenu ? EntryID(menuEntry) : MenuID(menuText);
                MDIParent.PlugInMenubarAddMenu(menuID, menuText, null, null, null);
                var entries = new MenuEntryList();
                foreach (PlugInMenuEntry subEntry in ownMenu ? menuEntry.SubEntries : new List<PlugInMenuEntry> { menuEntry })
                {
                    PlugInMenuEntry clicked = subEntry;
                    entries.Add(new MenuEntry(EntryID(subEntry))
                    {
                        Text = subEntry.Name,
                        ClickHandler = (view, entryID, isChecked) => clicked.EventHandler(view, clicked.Key)
                    });
                }
                MDIParent.PlugInMenubarAddMenuEntries(menuID, new ImageList(), entries);
                return;
            }
            MDIParent.AddPlugInMenuEntry(menuEntry);
        }

        private static readonly MenuCategories[] s_plugInMenubarCategories =
        {
            MenuCategories.AddIns, MenuCategories.Model, MenuCategories.Statistics, MenuCategories.Document, MenuCategories.View3D
        };

        /// <summary>The id of a plug-in menu bar menu, made from its caption.</summary>
        private static Guid MenuID(string menuText)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes("Menu|" + menuText)));
        }

        /// <summary>The id of a plug-in menu entry on the plug-in menu bar, made from its key.</summary>
        public static Guid EntryID(PlugInMenuEntry menuEntry)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(menuEntry.Key)));
        }

        public void AddToolboxItem(ToolboxItemData itemData)
        {
            MDIParent.AddToolboxItem(itemData);
        }

        /// <summary>Registers an object type under a category with its display name.</summary>
        public void RegisterBaseObjectType(string category, Type objectType, string typeName, bool visible)
        {
            Application.RegisterBaseObjectType(category, objectType, typeName, visible);
        }

        /// <summary>Registers an object type under a category (kept in the category too) with its display name.</summary>
        public void RegisterBaseObjectType(CyAEC.BaseObjectCategory category, Type objectType, string typeName, bool visible)
        {
            category.BaseObjectTypes[objectType] = typeName;
            Application.RegisterBaseObjectType(category.Name, objectType, typeName, visible);
        }

        /// <summary>Registers the default properties object of an object type.</summary>
        public void RegisterBasePropertiesObject(object properties)
        {
            Application.RegisterBasePropertiesObject(properties);
        }

        /// <summary>The path of a plug-in's help file in the program's help folder, or null when there is none.</summary>
        public string GetHelpFilePath(string helpFileName)
        {
            if (string.IsNullOrEmpty(helpFileName))
            {
                return null;
            }
            string path = Path.Combine(Application.ProgramFolder, "Help", helpFileName);
            return File.Exists(path) ? path : null;
        }
    }
}
