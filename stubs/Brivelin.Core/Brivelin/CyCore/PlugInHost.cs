// Stand-in for the program's missing core framework.
using System;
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
            // The window's menus take the file, view, settings, output and help entries; an add-in
            // entry with sub-entries becomes a menu of the plug-in menu bar holding its sub-entries.
            if (menuEntry != null && menuEntry.Category == MenuCategories.AddIns && menuEntry.SubEntries != null)
            {
                Guid menuID = EntryID(menuEntry);
                MDIParent.PlugInMenubarAddMenu(menuID, menuEntry.Name, null, null, null);
                var entries = new MenuEntryList();
                foreach (PlugInMenuEntry subEntry in menuEntry.SubEntries)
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
