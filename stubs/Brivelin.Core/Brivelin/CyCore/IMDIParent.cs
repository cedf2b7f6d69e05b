// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.PlugIn;

namespace Brivelin.CyCore
{
    /// <summary>The main window as the core and the plug-ins see it (the program's MDIParent implements it).</summary>
    public interface IMDIParent : IWin32Window
    {
        bool IsApplicationClosing { get; }
        string StatusText { get; set; }
        string StatusCoord { get; set; }

        IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, bool fullscreen);
        /// <summary>Shows a view of a document read from a file again: its view manager, id and foils (the document holds them).</summary>
        IView RecreateView(Document document, ViewMan viewMan, Guid viewGuid, Brivelin.CyGUI.Base.CyFormProps formProps, Guid activeFoilGuid, BView viewFoil);
        void CloseView(IView view);
        void UpdateUI();
        void UpdateTitleBar();

        /// <summary>The toolbar tool of that key (an Infragistics ToolBase), or null.</summary>
        object FindToolByID(string toolID);

        void CategoryAddTools(CategoryToolsData categoryToolData, ApplicationRibbonTabs ribbonTab, string ribbonGroupKey);
        void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData, ApplicationRibbonTabs ribbon, string ribbonGroupKey);
        void CategoryUpdateTool(ToolsData toolsData);
        void CategoryEnableTool(Guid guid, bool enable);
        void SetSelectionMode(bool updateToolbarsManager);
        void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup);
        void ToolbarAddTools(ToolbarToolsData toolbarToolsData);
        void ToolbarAddTool(ApplicationToolbars toolBar, List<Image> toolImages, ToolsData toolDescriptor, int position);
        void QuickAccessToolBarAddExistingTools(Guid key);
        void RibbonTabAddExistingTool(string toolKey, string ribbonTabKey, string ribbonGroupKey);
        void RibbonTabAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup, bool createSubMenu);
        void RibbonToolAddPopupMenu(ImageList imageList, ToolsData tool, string parentToolId, bool cretaSubPopupMenus = false);
        void RibbonTabAddGroup(string ribbonTabKey, RibbonGroupData newGroup, ImageList imageList);
        void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage, string ribbonTabKey, string ribbonGroupKey);
        void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList);
        void AddRibbonTabWithExistingTools(RibbonTabData ribbonTabData);
        void AddPlugInMenuEntry(PlugInMenuEntry menuEntry);
        void AddToolboxItem(ToolboxItemData itemData);
        bool GetToolCheckedState(string toolKey);
        void SetToolCheckedState(string toolKey, bool checkedState);
        void InvokeToolClickEvent(string toolKey);

        void AddToUndoListBox(string undoText);
        void AddToRedoListBox(string redoText);
        void RemoveFromUndoListBox(int index);
        void RemoveFromRedoListBox(int index);
        void ClearUndoListBox();
        void ClearRedoListBox();
        void EnableUndoButton(bool enabled);
        void EnableRedoButton(bool enabled);
    }
}
