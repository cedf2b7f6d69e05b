/*
 * Implements the toolbar, ribbon and menu part of IMDIParent for the MDI main form, and all of it
 * works on the one Infragistics toolbars manager utmMDIParentManagerBasis. Tools are first
 * registered in the manager's Tools collection under a key built from their Guid, and only then
 * placed by that key on a toolbar, ribbon group, quick access bar or popup. Plug-in tools flow
 * from ToolbarAddTools, which flattens the images, into ToolbarAddTool and then the recursive
 * CreateTool. Each created tool is also paired with its ToolsData in m_ToolStateToolCollection,
 * and ToolbarRemoveTool takes that pair out again. Toolbar changes run between setInternalEvents
 * and resetInternalEvents, or with m_InEvents raised, and plug-in menus are tracked in
 * m_MenuAllData to keep their ids unique.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;
using Appearance = Infragistics.Win.Appearance;

namespace Brivelin.ZenlaFen
{
    /// <summary>
    /// Parent-Form der MDI-Anwendungsumgebung.
    /// </summary>
    public partial class MDIParent : Form, IMDIParent
    {
        #region IMDIParent implementation

        /// <summary>
        /// Schaltet den im Taskbar dargestellten Toolzweig ein.
        /// </summary>
        /// <param name="categoryName">Name Subanwendung</param>
        public void ModificationToolbarSelectCategory(string categoryName)
        {
            // A null or empty name leaves the current selection untouched.
            if (string.IsNullOrEmpty(categoryName))
                return;
            // Keys are compared with ordinal string equality, so the name must match the tool key
            // exactly, including case.
            foreach (ToolBase tool in ptTaskbarCategory.Tools)
            {
                // Only the first tool whose key matches is looked at. The loop stops there whether
                // or not that tool is a state button.
                if (tool.Key == categoryName)
                {
                    var stateButtonTool = tool as StateButtonTool;
                    // Only a StateButtonTool can be selected. An already checked button is left
                    // alone, and a matching tool of another type causes no change.
                    if (stateButtonTool != null && !stateButtonTool.Checked)
                        stateButtonTool.Checked = true;
                    break;
                }
            }
        }
        /// <summary>
        /// zeigt den aktuellen State eines Tools an wenn Tool gefunden und der übergebene State für das Tool in Frage kommt
        /// </summary>
        /// <param name="key"></param>
        /// <param name="buttonState"></param>
        public void EditToolButtonState(string key, ToolButtonState buttonState)
        {
            // An unknown key is silently ignored. The change goes to SharedProps, so it applies to
            // the tool wherever it is placed.
            if (utmMDIParentManagerBasis.Tools.Exists(key))
            {
                // Enabled and Visible are separate flags. Hiding a tool keeps its enabled state,
                // and enabling it does not make it visible. Enum values other than these four do
                // nothing.
                switch (buttonState)
                {
                    case ToolButtonState.BtnDisabled:
                        utmMDIParentManagerBasis.Tools[key].SharedProps.Enabled = false;
                        break;
                    case ToolButtonState.BtnEnabled:
                        utmMDIParentManagerBasis.Tools[key].SharedProps.Enabled = true;
                        break;
                    case ToolButtonState.BtnHidden:
                        utmMDIParentManagerBasis.Tools[key].SharedProps.Visible = false;
                        break;
                    case ToolButtonState.BtnVisible:
                        utmMDIParentManagerBasis.Tools[key].SharedProps.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Fügt dynamisch neue Button hinzu.
        /// </summary>
        /// <param name="toolbarToolsData"></param>
        public void ToolbarAddTools(ToolbarToolsData toolbarToolsData)
        {
            try
            {
                // Builds one image list per top-level tool. Index 0 is the tool's own image,
                // followed by its sub tools' images in depth-first order. CreateTool reads them
                // back in that same order, starting at index 1.
                foreach (ToolsData td in toolbarToolsData.ToolbarTools)
                {
                    List<Image> toolImages = new List<Image>();

                    // An out-of-range index or a missing ImageList gives null. The slot is still
                    // added, because ToolbarAddTool needs at least one entry.
                    toolImages.Add(toolbarToolsData.ToolbarToolsImageList != null && td.ToolImageIndex >= 0 && td.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count
                        ? toolbarToolsData.ToolbarToolsImageList.Images[td.ToolImageIndex] : null);

                    // Without an ImageList no sub-tool slots are added at all. CreateTool then
                    // finds its counter at or past the end and gives every sub tool a null image.
                    if (td.ToolType == ToolsData.TypeOfTool.Popup && td.SubOrHowTools != null &&
                        toolbarToolsData.ToolbarToolsImageList != null)
                        foreach (ToolsData tdSub in td.SubOrHowTools)
                        {
                            // Each sub index is range-checked on its own; an out-of-range index
                            // adds a null placeholder so the depth-first order stays aligned.
                            toolImages.Add(tdSub.ToolImageIndex >= 0 && tdSub.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count
                                ? toolbarToolsData.ToolbarToolsImageList.Images[tdSub.ToolImageIndex] : null);
                            // Collects images up to three levels below the top tool. Example: a
                            // popup with sub tools A (children A1, A2) and B gives [top, A, A1,
                            // A2, B]. CreateTool then assigns index 1 to A, 2 to A1, 3 to A2 and 4
                            // to B.
                            if (tdSub.SubOrHowTools != null)
                                foreach (ToolsData tdSubSub in tdSub.SubOrHowTools)
                                {
                                    toolImages.Add(tdSubSub.ToolImageIndex >= 0 && tdSubSub.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count
                                        ? toolbarToolsData.ToolbarToolsImageList.Images[tdSubSub.ToolImageIndex] : null);
                                    if (tdSubSub.SubOrHowTools != null)
                                        foreach (ToolsData tdSubSubSub in tdSubSub.SubOrHowTools)
                                        {
                                            toolImages.Add(tdSubSubSub.ToolImageIndex >= 0 && tdSubSubSub.ToolImageIndex < toolbarToolsData.ToolbarToolsImageList.Images.Count
                                                ? toolbarToolsData.ToolbarToolsImageList.Images[tdSubSubSub.ToolImageIndex] : null);
                                        }
                                }
                        }

                    // Position -1 always appends the tool at the end of the toolbar.
                    ToolbarAddTool(toolbarToolsData.ApplicationToolbar, toolImages, td, -1);
                }
            }
            catch (Exception ex)
            {
                // The try block wraps the whole loop. An exception from one descriptor, such as
                // the argument checks in ToolbarAddTool, is logged and skips all descriptors after
                // it.
                Logging.Log(this, ex);
            }

        }

        /// <summary>
        /// Toolbar anzeigen/verstecken -> neu einlesen und überschreiben was der Anwender im Toolbar-Dialog eingestellt hat.
        /// </summary>
        /// <param name="toolbar"></param>
        /// <param name="visible"></param>
        /// <param name="checkUserSettings"></param>
        public void ToolbarSetVisibility(ApplicationToolbars toolbar, bool visible, bool checkUserSettings)
        {
            // With checkUserSettings, a request is applied only when it matches what the user
            // saved in the toolbar dialog. Example: the saved value is hidden. Then visible=true
            // returns without change, while visible=false is applied.
            if (checkUserSettings)
            {
                // Without an MDIParent category, or without an entry for this toolbar, the request
                // is applied as given.
                Brivelin.CyUtil.Configuration.CyConfigCategory ctv = GlobalConfig.UserConfig.Categories["MDIParent", false];
                if (ctv != null)
                {
                    // The settings key uses the enum's numeric value, while the toolbar key
                    // further down uses the enum's name. An enum value of 3, for example, gives
                    // "Toolbar:3".
                    string strToolbarName = "Toolbar:" + (int)toolbar;
                    // Konto-Einstellungen
                    if (ctv.Categories != null && ctv.Categories[strToolbarName] != null)
                    {
                        // A missing Visible option counts as hidden.
                        bool newChecked =
                            ctv.Categories[strToolbarName].Options["Visible"] != null &&
                            (bool)ctv.Categories[strToolbarName].Options["Visible"].Value;

                        if (visible != newChecked)
                            return;
                    }
                }
            }

            String toolbarKey = toolbar.ToString();
            // The flag stays raised while the toolbar's Visible property changes and is cleared
            // afterwards. It is not reset if the setter throws.
            m_InEvents = true;
            if (utmMDIParentManagerBasis.Toolbars.Exists(toolbarKey))
                utmMDIParentManagerBasis.Toolbars[toolbarKey].Visible = visible;
            m_InEvents = false;
        }


        /// <summary>
        /// Fügt <paramref name="toolDescriptor"/> der Toolbar (<paramref name="toolBar"/>) hinzu.
        /// </summary>
        /// <param name="toolBar"></param>
        /// <param name="toolImages"></param>
        /// <param name="toolDescriptor"></param>
        /// <param name="position">Position in der Toolbar; ungültige Werte hängen das Tool am Ende an.</param>
        public void ToolbarAddTool(ApplicationToolbars toolBar, List<Image> toolImages, ToolsData toolDescriptor, int position)
        {
            // These checks run before the try block, so they throw to the caller instead of being
            // logged. An empty image list is rejected because toolImages[0] is read
            // unconditionally.
            if (toolImages.Count == 0) throw new BaseArgumentNullException("toolImages");
            if (toolDescriptor == null) throw new BaseArgumentNullException("toolDescriptor");
            if (toolDescriptor.ToolID == Guid.Empty) throw new BaseArgumentException("toolDescriptor.ToolID is empty Guid!");

            var restoreInEvents = true;

            try
            {
                // The returned value is handed back to resetInternalEvents in the finally block.
                // The internal-events state is therefore restored even on an early return or an
                // exception.
                restoreInEvents = setInternalEvents();

                UltraToolbar targetToolbar = null;
                // Only these five enum values map to a toolbar. Any other value, or a toolbar key
                // missing from the manager, leaves targetToolbar null and nothing is added.
                if (toolBar == ApplicationToolbars.ToolbarStandard)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["Standard"];
                else if (toolBar == ApplicationToolbars.ToolbarWindow)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["Window"];
                else if (toolBar == ApplicationToolbars.ToolbarView3D)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["View3D"];
                else if (toolBar == ApplicationToolbars.ToolbarTaskbar)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["Taskbar"];
                else if (toolBar == ApplicationToolbars.ToolbarSimplePlugIn)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["SimplePlugIn"];

                if (targetToolbar == null)
                    return;

                ToolBase tool = null;
                Appearance appearance = new Appearance();

                // The tool key is the ToolID Guid string. ToolbarRemoveTool, ToolbarEnableTool and
                // the ToolState lookup rely on this key.
                if (toolDescriptor.ToolType == ToolsData.TypeOfTool.State)
                {
                    tool = new StateButtonTool(toolDescriptor.ToolID.ToString());
                }
                else if (toolDescriptor.ToolType == ToolsData.TypeOfTool.Button)
                    tool = new ButtonTool(toolDescriptor.ToolID.ToString());
                else if (toolDescriptor.ToolType == ToolsData.TypeOfTool.Popup)
                {
                    // The top popup's own image is toolImages[0], so the sub tools start reading
                    // at index 1.
                    tool = new PopupMenuTool(toolDescriptor.ToolID.ToString());

                    int imgCounter = 1;
                    // Subtools rekursiv ins popup packen
                    this.CreateTool(tool, toolDescriptor.SubOrHowTools, toolImages, ref imgCounter);
                }

                // Tool types other than State, Button and Popup, such as Container, are not
                // created at the top level, and the call returns without changes.
                if (tool == null)
                    return;

                appearance.Image = toolImages[0];
                tool.SharedProps.AppearancesSmall.Appearance = appearance;
                tool.SharedProps.Caption = toolDescriptor.ToolName;
                tool.SharedProps.CustomizerCaption = toolDescriptor.ToolName;

                // Only STYLE_IMAGE_ONLY changes the display style. Every other style keeps the
                // manager's default.
                if (toolDescriptor.DisplayStyle == ToolsData.ToolStyle.STYLE_IMAGE_ONLY)
                    tool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;

                // PlugIn Tool vorerst merken, um ToolState-Eigenschaft für dieses Tool beim Klick übergeben zu können
                m_ToolStateToolCollection.Add(new KeyValuePair<string, ToolsData>(tool.Key, toolDescriptor));
                // The tool must be in the manager's Tools collection before the toolbar can
                // reference it by key in InsertTool or AddTool below.
                utmMDIParentManagerBasis.Tools.Add(tool);

                // Einfügen von Tool an bestimmter Position oder an letzter Stelle
                ToolBase ptc;
                // Out-of-range positions append. Example: with 5 tools, position 5 or -1 appends,
                // and position 2 inserts before the current third tool.
                if (position >= 0 && position < targetToolbar.Tools.Count)
                    ptc = targetToolbar.Tools.InsertTool(position, tool.Key);
                else
                    ptc = targetToolbar.Tools.AddTool(tool.Key);
                // FirstInGroup is set on the toolbar instance, so the group separator appears only
                // on this toolbar.
                if (ptc != null)
                {
                    if (toolDescriptor.FirstInGroup)
                        ptc.InstanceProps.IsFirstInGroup = true;
                }
            }
            catch (Exception ex)
            {
                // Failures after the argument checks are logged at Debug level and not rethrown.
                Logging.Log(this, "ToolbarAddTool", ex, LoggingType.Debug);
            }
            finally
            {
                resetInternalEvents(restoreInEvents);
            }
        }

        /// <summary>
        /// fügt existierende Tools an bestimmte Toolbar bzw. RibbonTab/RibbonGroup
        /// </summary>
        /// <param name="toolkeys"></param>
        /// <param name="toolbar"></param>
        /// <param name="ribbon"></param>
        /// <param name="ribbonGroupKey"></param>
        public void ToolbarAddExistingTools(List<String> toolkeys, ApplicationToolbars toolbar, ApplicationRibbonTabs ribbon, string ribbonGroupKey)
        {
            // Toolbars
            String strToolbar = null;

            // Only the Taskbar and SimplePlugIn values map to a toolbar here. Any other value
            // leaves strToolbar null, and the tools then go only to the ribbon tab, if one was
            // given.
            switch (toolbar)
            {
                case ApplicationToolbars.ToolbarTaskbar: strToolbar = "Taskbar"; break;
                case ApplicationToolbars.ToolbarSimplePlugIn: strToolbar = "SimplePlugin"; break;
            }

            // The toolbar is looked up by this exact key string.
            var targetToolbar = !string.IsNullOrEmpty(strToolbar) ? utmMDIParentManagerBasis.Toolbars[strToolbar] : null;

            // Ribbon-Tab ermitteln
            var tab = this.getRibbonTabFromApplicationRibbonTab(ribbon);

            // Keys not registered in the manager are skipped. Each existing tool gets an instance
            // on the toolbar and one in the tab's first group, Groups[0].
            foreach (string key in toolkeys)
            {
                if (utmMDIParentManagerBasis.Tools.Exists(key))
                {
                    if (targetToolbar != null)
                        targetToolbar.Tools.Add(utmMDIParentManagerBasis.Tools[key]);

                    if (tab != null)
                        tab.Groups[0].Tools.Add(utmMDIParentManagerBasis.Tools[key]);
                }

                // ToolbarList ohne Tools ergibt Laufzeitfehler, daher erst hinzufügen nachdem Tools registriert
                if (targetToolbar != null && targetToolbar.Tools.Count > 0)
                    targetToolbar.ShowInToolbarList = true;
            }
        }

        /// <summary>
        /// Fügt ein existierendes Tool einer RibbonGroup eines RibbonTabs hinzu.
        /// </summary>
        /// <param name="toolKey"></param>
        /// <param name="ribbonTabKey"></param>
        /// <param name="ribbonGroupKey"></param>
        public void RibbonTabAddExistingTool(string toolKey, string ribbonTabKey, string ribbonGroupKey)
        {
            // "None" marks a tool that should not be placed on any ribbon tab.
            if (ribbonTabKey == "None")
                return;

            RibbonTab selectedRibbonTab;
            RibbonGroup selectedRibbonGroup;
            // Gets or creates the tab and group from their keys before the tool is added.
            GetOrCreateRibbonTabAndGroup(out selectedRibbonTab, out selectedRibbonGroup, ribbonTabKey, ribbonGroupKey);

            // Tool der Gruppe hinzufügen
            if (utmMDIParentManagerBasis.Tools.Exists(toolKey) && selectedRibbonTab.Groups.Exists(ribbonGroupKey))
                selectedRibbonTab.Groups[ribbonGroupKey].Tools.Add(utmMDIParentManagerBasis.Tools[toolKey]);
        }

        /// <summary>
        /// Fügt ein existierendes Tool einer RibbonGroup eines RibbonTabs hinzu.
        /// </summary>
        /// <param name="toolKey"></param>
        /// <param name="ribbonTabKey"></param>
        /// <param name="ribbonGroupKey"></param>
        /// <param name="popupMenuTool"></param>
        private void addExistingToolToRibbonTab(String toolKey, string ribbonTabKey, string ribbonGroupKey, PopupMenuTool popupMenuTool)
        {
            // Applies the same "None" check as RibbonTabAddExistingTool and then hands over to it.
            // The popupMenuTool argument is not passed on.
            if (ribbonTabKey == "None")
                return;

            RibbonTabAddExistingTool(toolKey, ribbonTabKey, ribbonGroupKey);
        }

        /// <summary>
        /// Neue Gruppe am Ende des RibbonTabs hinzufügen.
        /// </summary>
        /// <param name="ribbonTabKey"></param>
        /// <param name="newGroup"></param>
        /// <param name="imageList">ImageList (wird derzeit nicht verwendet).</param>
        public void RibbonTabAddGroup(string ribbonTabKey, RibbonGroupData newGroup, ImageList imageList)
        {
            // An unknown tab key makes the call a no-op.
            if (!utmMDIParentManagerBasis.Ribbon.Tabs.Exists(ribbonTabKey))
                return;

            RibbonTab ribbonTab = utmMDIParentManagerBasis.Ribbon.Tabs[ribbonTabKey];
            RibbonGroup ribbonGroup = null;


            // A group whose GroupId already exists in the tab is left unchanged, including its
            // caption. A new group is appended after the tab's existing groups.
            if (!ribbonTab.Groups.Exists(newGroup.GroupId))
            {
                ribbonGroup = new RibbonGroup(newGroup.GroupId);
                ribbonGroup.Caption = newGroup.GroupText;

                ribbonTab.Groups.Add(ribbonGroup);
            }
        }

        /// <summary>
        /// Liefert die ApplicationRibbonTabs aus dem Ribbon (UltraToolbarsManager basis) anhand dem ApplicationRibbonTabs-Namen.
        /// </summary>
        /// <param name="ribbonTab"></param>
        /// <returns></returns>
        private RibbonTab getRibbonTabFromApplicationRibbonTab(ApplicationRibbonTabs ribbonTab)
        {
            string strRibbonTab = null;
            // Each listed enum value maps to a tab key spelled the same as its name. Any other
            // value yields null, and ToolbarAddExistingTools then skips the ribbon.
            switch (ribbonTab)
            {
                case ApplicationRibbonTabs.RibbonBuilding: strRibbonTab = "RibbonBuilding"; break;
                case ApplicationRibbonTabs.RibbonConstruction: strRibbonTab = "RibbonConstruction"; break;
                case ApplicationRibbonTabs.RibbonEdit: strRibbonTab = "RibbonEdit"; break;
                case ApplicationRibbonTabs.RibbonHelp: strRibbonTab = "RibbonHelp"; break;
                case ApplicationRibbonTabs.RibbonLayout: strRibbonTab = "RibbonLayout"; break;
                case ApplicationRibbonTabs.RibbonTerrain: strRibbonTab = "RibbonTerrain"; break;
                case ApplicationRibbonTabs.RibbonView: strRibbonTab = "RibbonView"; break;
            }

            return !string.IsNullOrEmpty(strRibbonTab) ? utmMDIParentManagerBasis.Ribbon.Tabs[strRibbonTab] : null;
        }


        #region Hilfsfunktionen für ToolbarAddTool
        /// <summary>
        /// Erstellt ein rekursives Popup mit SubTools, die via Click-Event einen entsprechenden Aufruf des ApplicationPlugins mit der subToolId auslösen.
        /// </summary>
        /// <param name="newToolbarTool"></param>
        /// <param name="subTools"></param>
        /// <param name="toolImages"></param>
        /// <param name="imgCounter">Index des nächsten zu verwendenden Bildes in <paramref name="toolImages"/>.</param>
        private void CreateTool(ToolBase newToolbarTool, ToolsDataList subTools, List<Image> toolImages, ref int imgCounter)
        {
            // The cast can give null only for a tool without sub tools. The loop below runs only
            // when subTools is non-empty, and then the caller has created a PopupMenuTool, because
            // a sub tool with children always becomes a popup.
            PopupMenuTool newMenuTool = newToolbarTool as PopupMenuTool;

            if (subTools != null)
                for (int i = 0; i < subTools.Count; i++)
                {
                    ToolsData std = subTools[i];
                    ToolBase newSubTool;

                    // Having children takes precedence over ToolType. Any tool with sub tools
                    // becomes a popup, so a Container with children loses its control.
                    if (std.SubOrHowTools != null && std.SubOrHowTools.Count > 0)
                        newSubTool = new PopupMenuTool(std.ToolID.ToString());
                    else if (std.ToolType == ToolsData.TypeOfTool.Container)
                    {
                        newSubTool = new PopupControlContainerTool(std.ToolID.ToString());
                        newSubTool.Control = std.ContainerControl;
                    }
                    else
                        newSubTool = new ButtonTool(std.ToolID.ToString());

                    newSubTool.SharedProps.Caption = std.ToolName;
                    Appearance appearance = new Appearance();
                    // The counter advances only when an image is taken. Once it reaches the end of
                    // the list, every remaining sub tool gets a null image.
                    appearance.Image = (imgCounter < toolImages.Count) ? toolImages[imgCounter++] : null;
                    newSubTool.SharedProps.AppearancesSmall.Appearance = appearance;
                    newSubTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;

                    // PlugIn Tool vorerst merken, um ToolState-Eigenschaft für dieses Tool beim Klick übergeben zu können
                    m_ToolStateToolCollection.Add(new KeyValuePair<string, ToolsData>(newSubTool.Key, std));

                    // Each sub tool is registered globally and also listed in its parent popup, so
                    // clicks on it can be mapped to its ToolsData.
                    utmMDIParentManagerBasis.Tools.Add(newSubTool);
                    newMenuTool.Tools.Add(newSubTool);
                    // The counter is passed by ref, so a sibling after a nested subtree continues
                    // with the image after that subtree's last descendant. This matches the
                    // depth-first order built in ToolbarAddTools.
                    this.CreateTool(newSubTool, std.SubOrHowTools, toolImages, ref imgCounter);
                }
        }

        /// <summary>
        /// Entfernt einen Untermenu aus einem Tool
        /// </summary>
        /// <param name="toolID">ID des Tools</param>
        /// <param name="subToolId">ID des Untermenus</param>
        public void PopupToolRemoveSubTool(string toolID, string subToolId)
        {
            // Both ids are looked up by key in the manager-wide Tools collection, not in the
            // popup's own list. Nothing happens unless toolID names a PopupMenuTool.
            if (utmMDIParentManagerBasis.Tools.Exists(toolID) && utmMDIParentManagerBasis.Tools[toolID] is PopupMenuTool)
            {
                if (utmMDIParentManagerBasis.Tools.Exists(subToolId))
                    utmMDIParentManagerBasis.Tools.Remove(utmMDIParentManagerBasis.Tools[subToolId]);
            }
        }

        /// <summary>
        /// Entfernt das Tool mit dem Key <paramref name="toolGuid"/> aus der Toolbar <paramref name="toolBar"/>.
        /// </summary>
        /// <param name="toolBar"></param>
        /// <param name="toolGuid"></param>
        public void ToolbarRemoveTool(ApplicationToolbars toolBar, Guid toolGuid)
        {
            // Thrown before the try block, so it reaches the caller instead of being logged.
            if (toolGuid == Guid.Empty)
                throw new BaseArgumentException("toolGuid is empty Guid!");

            var restoreInEvents = true;
            try
            {
                restoreInEvents = setInternalEvents();

                string toolGuidStr = toolGuid.ToString();
                UltraToolbar targetToolbar = null;
                // Only the Standard, Window and View3D toolbars are searched. For the other enum
                // values the method returns without removing anything.
                if (toolBar == ApplicationToolbars.ToolbarStandard)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["Standard"];
                else if (toolBar == ApplicationToolbars.ToolbarWindow)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["Window"];
                else if (toolBar == ApplicationToolbars.ToolbarView3D)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["View3D"];

                if (targetToolbar == null || string.IsNullOrEmpty(toolGuidStr))
                    return;

                // Tool wird in zwei Toolcollections geführt
                ToolBaseCollection toolsToolbar = targetToolbar.Tools;
                // Looks the tool up in the toolbar's collection by its Guid key. A tool that is
                // not on this toolbar is left registered in the manager.
                ToolBase tool = toolsToolbar[toolGuidStr];
                if (tool != null)
                {
                    // in "erste" Collection löschen
                    toolsToolbar.Remove(tool);

                    // in "zweite" Collection löschen
                    utmMDIParentManagerBasis.Tools.Remove(tool);

                    // und die PlugInToolCollection für das ToolClick-Event berichtigen
                    foreach (KeyValuePair<string, ToolsData> kvp in m_ToolStateToolCollection)
                    {
                        // Removes only the first pair whose key and descriptor ToolID both equal
                        // the tool key. The loop stops right after the removal, so the collection
                        // is not enumerated further once it has changed.
                        if (kvp.Key != null && kvp.Key == tool.Key)
                        {
                            ToolsData tDataTemp = kvp.Value;
                            if (tDataTemp != null)
                            {
                                if (tDataTemp.ToolID.ToString() == tool.Key)
                                {
                                    m_ToolStateToolCollection.Remove(kvp);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during removal is logged, and the event state is still restored in
                // finally.
                Logging.Log(this, ex);
            }
            finally
            {
                resetInternalEvents(restoreInEvents);
            }
        }

        /// <summary>
        /// Enables the Tool with the passed Guid that is contained in the passed Toolbar.
        /// </summary>
        /// <param name="toolBar"></param>
        /// <param name="toolGuid"></param>
        /// <param name="enable"></param>
        public void ToolbarEnableTool(ApplicationToolbars toolBar, Guid toolGuid, bool enable)
        {
            if (toolGuid == Guid.Empty)
                throw new BaseArgumentException("toolGuid is empty Guid!");

            var restoreInEvents = true;
            try
            {
                restoreInEvents = setInternalEvents();

                string toolGuidStr = toolGuid.ToString();
                UltraToolbar targetToolbar = null;
                // Uses the same three-toolbar mapping as ToolbarRemoveTool. Tools on the Taskbar
                // or SimplePlugIn toolbars cannot be changed through this method.
                if (toolBar == ApplicationToolbars.ToolbarStandard)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["Standard"];
                else if (toolBar == ApplicationToolbars.ToolbarWindow)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["Window"];
                else if (toolBar == ApplicationToolbars.ToolbarView3D)
                    targetToolbar = utmMDIParentManagerBasis.Toolbars["View3D"];

                if (targetToolbar == null || string.IsNullOrEmpty(toolGuidStr))
                    return;

                ToolBase tool = targetToolbar.Tools[toolGuidStr];
                if (tool != null)
                {
                    // Enabled is set through SharedProps, so the tool is enabled or disabled on
                    // every toolbar that shows it, not only on the one named here.
                    tool.SharedProps.Enabled = enable;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "ToolbarEnableTool", ex, LoggingType.Debug);
            }
            finally
            {
                resetInternalEvents(restoreInEvents);
            }
        }

        /// <summary>
        /// fügt existierendes Tool (oder Gruppe) zur QuickAccessToolbar hinzu (links vom DropDownArrow)
        /// </summary>
        /// <param name="key"></param>
        public void QuickAccessToolBarAddExistingTools(Guid key)
        {
            // Platz suchen:
            int index = utmMDIParentManagerBasis.Ribbon.QuickAccessToolbar.Tools.Count;

            // The tool must already be registered in the manager under its Guid string.
            ToolBase existingTool = utmMDIParentManagerBasis.Tools[key.ToString()];
            if (existingTool != null) 
            {
                // With an empty quick-access bar the tool is inserted at index 0.
                utmMDIParentManagerBasis.Ribbon.QuickAccessToolbar.Tools.Insert(Math.Max(index - 1, 0), existingTool);
            }
        }

        /// <summary>
        /// Invoked the Click-Event for <paramref name="toolKey"/> if this Tool exists in any toolbar.
        /// </summary>
        /// <param name="toolKey"></param>
        public void InvokeToolClickEvent(string toolKey)
        {
            // Toolbars are scanned in collection order, and the first match wins. A direct toolbar
            // tool is checked before the popups of that same toolbar.
            ToolBase foundTool = null;

            foreach (UltraToolbar toolbar in utmMDIParentManagerBasis.Toolbars)
            {
                if (foundTool != null) break;

                // A tool that sits only on the ribbon or in the quick access bar is not found. In
                // that case no click is raised.
                if (toolbar.Tools.Exists(toolKey)) 
                    foundTool = toolbar.Tools[toolKey];
                else
                {
                    foreach (ToolBase ptc in toolbar.Tools) 
                    { 
                        if (ptc is PopupMenuTool)
                            foundTool = this.getMenuFromTool(ptc as PopupMenuTool, toolKey);

                        if (foundTool != null) break; 
                    }
                }                
            }

            // Calls the form's ToolClick handler directly with a synthesized event argument
            // instead of letting the manager raise the event.
            if (foundTool != null)
                ultraToolbarsManager1_ToolClick(utmMDIParentManagerBasis, new ToolClickEventArgs(foundTool, null));
        }

        /// <summary>
        /// wird innerhalb von InvokeToolClickEvent rekursiv aufgerufen um weitere Unterebene des Popup-Tool zu ermöglichen/suchen
        /// </summary>
        /// <param name="ptc">PopupMenuTool</param>
        /// <param name="toolKey">der gesuchte Tool-Key</param>
        /// <returns>das gefundene ToolBase-Objekt (kann auch PopupMenuTool sein)</returns>
        private ToolBase getMenuFromTool(PopupMenuTool ptc, string toolKey)
        {
            // Searches depth-first and returns the first tool with the key. The result can be a
            // nested PopupMenuTool as well as a leaf tool.
            if (ptc == null)
                return null;

            if (ptc.Tools.Exists(toolKey))
                return ptc.Tools[toolKey];

            // => SubTools
            foreach (ToolBase tool in ptc.Tools)
            {
                PopupMenuTool ptcSub = tool as PopupMenuTool;
                if(ptcSub != null) 
                {
                    // Checks the sub popup's direct children before descending into it. The
                    // recursive call below repeats that check on entry.
                    if (ptcSub.Tools.Exists(toolKey))
                        return ptcSub.Tools[toolKey];

                    ToolBase tmp = getMenuFromTool(ptcSub, toolKey);
                    if (tmp != null)
                        return tmp;
                }
            }

            return null;
        }
        #endregion //Hilfsfunktionen für ToolbarAddTool

        /// <summary>
        /// Fügt einem PopupMenuTool ein Untermenu hinzu.
        /// </summary>
        /// <param name="toolID"></param>
        /// <param name="subTool"></param>
        /// <remarks>von subTool werden nur ToolID und ToolName verwendet</remarks>
        public void PopupToolAddSubTool(string toolID, ToolsData subTool)
        {
            // Subtool erstellen, wird erstmal am Ende angefügt
            ToolBase newSubTool = new ButtonTool(subTool.ToolID.ToString());
            // The sub tool is registered in the manager even when toolID does not name a popup. It
            // gets no image and shows text only in menus.
            newSubTool.SharedProps.Caption = subTool.ToolName;
            Appearance appearance = new Appearance();
            appearance.Image = null;
            newSubTool.SharedProps.AppearancesSmall.Appearance = appearance;
            newSubTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
            utmMDIParentManagerBasis.Tools.Add(newSubTool);

            // welches PopupTool kommt grad dran?
            PopupMenuTool pt = utmMDIParentManagerBasis.Tools[toolID] as PopupMenuTool;
            // Appended after the popup's existing entries. A missing or non-popup toolID means the
            // tool is registered but placed nowhere.
            if (pt != null)
            {
                pt.Tools.AddTool(newSubTool.Key);
            }
        }


        #region Menu-Adapter-Methoden
        /// <summary>
        /// Fügt ein neues Hauptmenu zur Programmleiste hinzu.
        /// </summary>
        /// <param name="menuID"></param>
        /// <param name="menuText"></param>
        /// <param name="menuImage"></param>
        /// <param name="ribbonTabKey"></param>
        /// <param name="ribbonGroupKey"></param>
        /// <remarks>bislang nur einspaltige Menus möglich</remarks>
        public void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage, string ribbonTabKey, string ribbonGroupKey)
        {
            // Both checks throw to the caller before anything is registered.
            if (menuID == Guid.Empty)
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            if (string.IsNullOrEmpty(menuText))
                throw new BaseArgumentException("Menu-Text is missing", "menuText");

            // Adding an already registered menu id again is silently ignored, so repeated calls
            // are harmless.
            foreach (MenuData md in m_MenuAllData)
            {
                if (md.menuID == menuID)
                    return;
            }

            // Register
            var popupMenuTool = new PopupMenuTool(menuID.ToString());

            // A segmented arrow splits the tool into a clickable part and a separate drop-down
            // part.
            popupMenuTool.DropDownArrowStyle = DropDownArrowStyle.Segmented;

            Appearance appearance = new Appearance();
            // The Appearance is assigned first and its image set afterwards. Because the tool
            // holds this same object, the later image still shows on the tool.
            popupMenuTool.SharedProps.AppearancesSmall.Appearance = appearance;

            popupMenuTool.SharedProps.Caption = menuText;
            popupMenuTool.SharedProps.CustomizerCaption = menuText;
            // With an image, the menu shows its image on toolbars and its text in menus. Without
            // one, the text is shown everywhere.
            if (menuImage != null)
            {
                appearance.Image = menuImage;
                popupMenuTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
            }
            else
                popupMenuTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;

            utmMDIParentManagerBasis.Tools.Add(popupMenuTool);
            // The menu is always placed on the plug-in menu bar first (where PlugInMenubarRemoveMenu
            // and the click dispatch look for it); ribbon placement is optional and additional.
            _plugInMenuBar.Tools.AddTool(popupMenuTool.Key);

            // The MenuData record makes later calls with the same menuID return early at the
            // duplicate check.
            var newMenuData = new MenuData(menuID, menuText, popupMenuTool);
            m_MenuAllData.Add(newMenuData);

            // Ribbon placement needs both keys. If either is null or empty, the menu appears only
            // on the plug-in menu bar.
            if (!string.IsNullOrEmpty(ribbonTabKey) && !string.IsNullOrEmpty(ribbonGroupKey))
            {
                RibbonTab selectedRibbonTab;
                RibbonGroup selectedRibbonGroup;
                // Gets or creates the tab and group from their keys before the menu is added to
                // the group.
                GetOrCreateRibbonTabAndGroup(out selectedRibbonTab, out selectedRibbonGroup, ribbonTabKey, ribbonGroupKey);

                selectedRibbonGroup.Tools.Add(popupMenuTool);
            }
        }


        #endregion // Menu-Adapter-Methoden

        #endregion // IMDIParent implementation
    }
}
