using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.DxfExport.Tests
{
    /// <summary>
    /// Until the program's fixture exists: a main window that shows views as plain windows and keeps the
    /// menu entries and categories of tools the plug-ins add (shared by the plug-in test projects that link it).
    /// </summary>
    internal class TestHost : Form, IMDIParent
    {
        public readonly List<ToolsData> ToolbarTools = new List<ToolsData>();
        public readonly List<PlugInMenuEntry> MenuEntries = new List<PlugInMenuEntry>();
        public readonly List<CategoryToolsData> Categories = new List<CategoryToolsData>();

        /// <summary>What Main does after the licence check, with the user data in the folder: the core, the
        /// plug-ins, a shown test host as the main window.</summary>
        public static TestHost Start(string userFolder)
        {
            var host = new TestHost();
            Directory.CreateDirectory(userFolder);
            GlobalConfig.UserDataPath = userFolder;
            IOManager.Initialize();
            Application.Initialize();
            Application.CollectPlugIns();
            Application.RegisterCoreBaseObjectTypes();
            Application.MDIParent = host;
            Application.InitializePlugIns();
            host.Show();
            return host;
        }

        /// <summary>Closes the open documents and this window.</summary>
        public void Stop()
        {
            foreach (Document document in Application.DocList.ToArray())
                Application.DocManager.CloseDocument(document);
            Dispose();
        }

        public IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, bool fullscreen)
        {
            var view = new TestView(document);
            var form = new Form { Text = "View" };
            view.ViewMap = viewMan.CreateViewMap(view, form);
            view.ViewMap.ViewFoil = new BView2D(view, document, "Plan " + (document.Views.Count + 1), new WorkingPlane("Plan"));
            view.ViewMap.ActiveFoil = activeFoil;
            document.Views.Add(view);
            form.Show();
            return view;
        }

        public void CloseView(IView view) { view.ViewMap.ViewForm.Close(); }
        public object FindToolByID(string toolID) { return ToolbarTools.FirstOrDefault(t => t.ToolID.ToString() == toolID); }
        public void ToolbarAddTool(ApplicationToolbars toolBar, List<Image> toolImages, ToolsData toolDescriptor, int position) { ToolbarTools.Add(toolDescriptor); }
        public bool IsApplicationClosing { get { return false; } }
        public string StatusText { get; set; }
        public string StatusCoord { get; set; }
        public void UpdateUI() { }
        public void UpdateTitleBar() { }
        public void CategoryAddTools(CategoryToolsData categoryToolData, ApplicationRibbonTabs ribbonTab, string ribbonGroupKey) { Categories.Add(categoryToolData); }
        public void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData, ApplicationRibbonTabs ribbon, string ribbonGroupKey) { }
        public void CategoryUpdateTool(ToolsData toolsData) { }
        public void CategoryEnableTool(Guid guid, bool enable) { }
        public void SetSelectionMode(bool updateToolbarsManager) { }
        public void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup) { }
        public void ToolbarAddTools(ToolbarToolsData toolbarToolsData) { ToolbarTools.AddRange(toolbarToolsData.ToolbarTools); }
        public void QuickAccessToolBarAddExistingTools(Guid key) { }
        public void RibbonTabAddExistingTool(string toolKey, string ribbonTabKey, string ribbonGroupKey) { }
        public void RibbonTabAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup, bool createSubMenu) { }
        public void RibbonToolAddPopupMenu(ImageList imageList, ToolsData tool, string parentToolId, bool cretaSubPopupMenus = false) { }
        public void RibbonTabAddGroup(string ribbonTabKey, RibbonGroupData newGroup, ImageList imageList) { }
        public void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage, string ribbonTabKey, string ribbonGroupKey) { }
        public void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList) { }
        public void AddRibbonTabWithExistingTools(RibbonTabData ribbonTabData) { }
        public void AddPlugInMenuEntry(PlugInMenuEntry menuEntry) { MenuEntries.Add(menuEntry); }
        public void AddToolboxItem(ToolboxItemData itemData) { }
        public bool GetToolCheckedState(string toolKey) { return false; }
        public void SetToolCheckedState(string toolKey, bool checkedState) { }
        public void InvokeToolClickEvent(string toolKey) { }
        public void AddToUndoListBox(string undoText) { }
        public void AddToRedoListBox(string redoText) { }
        public void RemoveFromUndoListBox(int index) { }
        public void RemoveFromRedoListBox(int index) { }
        public void ClearUndoListBox() { }
        public void ClearRedoListBox() { }
        public void EnableUndoButton(bool enabled) { }
        public void EnableRedoButton(bool enabled) { }
    }

    internal class TestView : IView
    {
        public TestView(Document document) { Document = document; }

        public Document Document { get; private set; }
        public IViewMap ViewMap { get; set; }
        public Guid ViewGuid { get; } = Guid.NewGuid();
        public string ViewName { get; set; }
        public FoilMap FoilMap { get { return new FoilMap(this); } }
        public BFoil ActiveFoil { get { return ViewMap.ActiveFoil; } }
        public Timer FormTimer { get; } = new Timer();
        public ViewMapHookDelegate ViewMapHook { set { } }
        public bool IsGraphicView { get { return true; } }
    }
}
