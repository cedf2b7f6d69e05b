// Stand-in for the program's missing core framework.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;

namespace Brivelin.CyPlugIn
{
    /// <summary>What a plug-in registers with: the main window's tools, menus and ribbon, and the application's registries.</summary>
    public interface IPlugInHost
    {
        event ApplicationClosingEventHandler ApplicationClosing;

        void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage, string ribbonTabKey, string ribbonGroupKey);

        void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList);

        void AddRibbonTabWithGroupsAndTools(RibbonTabData ribbonTabData);

        void CategoryAddTools(CategoryToolsData categoryToolData, ApplicationRibbonTabs ribbonTab, string ribbonGroupKey);

        void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData, ApplicationRibbonTabs ribbon = ApplicationRibbonTabs.None, string ribbonGroupKey = null);

        void CategoryUpdateTool(ToolsData toolsData);

        void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup);

        void ToolbarAddTools(ToolbarToolsData toolbarToolsData);

        void QuickAccessToolBarAddExistingTools(Guid key);

        void RibbonTabAddExistingTool(string toolKey, string ribbonTabKey, string ribbonGroupKey);

        void RibbonTabAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup, bool createSubMenu = false);

        void RibbonToolAddPopupMenu(ImageList imageList, ToolsData tool, string parentToolId, bool cretaSubPopupMenus = false);

        void RibbonTabAddGroup(string ribbonTabKey, RibbonGroupData newGroup, ImageList imageList);

        void MenuAddEntry(PlugInMenuEntry menuEntry);

        void AddToolboxItem(ToolboxItemData itemData);

        void RegisterBaseObjectType(string category, Type objectType, string typeName, bool visible);

        void RegisterBaseObjectType(Brivelin.CyAEC.BaseObjectCategory category, Type objectType, string typeName, bool visible);

        void RegisterBasePropertiesObject(object properties);

        string GetHelpFilePath(string helpFileName);
    }
}
