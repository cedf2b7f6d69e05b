using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Brivelin.ZenlaFen
{
    /// <summary>
    /// Fields and helpers of the main window that its other pieces use and no piece holds.
    /// </summary>
    public partial class MDIParent : Form, IMDIParent
    {
        #region State flags

        /// <summary>True while MDIParent_Load runs.</summary>
        private bool m_isLoading;

        /// <summary>True once the start-up work after the first show is done.</summary>
        private bool m_startupDone;

        /// <summary>True while showRibbonToolbars switches the layout.</summary>
        private bool m_isSwitchingLayout;

        /// <summary>True in ribbon mode, false with the classic toolbars.</summary>
        private bool m_ribbonMode;

        /// <summary>True while toolbar visibility is changed from code.</summary>
        private bool m_InEvents;

        /// <summary>The file being dragged over the window.</summary>
        private string m_draggedFile;

        /// <summary>The id of the last plug-in tool whose handler ran.</summary>
        private string m_lastPlugInToolId = string.Empty;

        /// <summary>The family key ("GuideLine", "GuideRange", ...) of the guide How tools.</summary>
        private string sHowPrefix = string.Empty;

        /// <summary>The key of the last How tool used.</summary>
        private string sLastUsedTool = string.Empty;

        /// <summary>The id of the document-related ribbon group.</summary>
        private static readonly Guid m_documentRibbonGroupId = new Guid("{3C1D9A4E-7B25-4F0C-9E61-2A8D5B47C0F3}");

        #endregion

        #region Registered tools and menus

        /// <summary>Plug-in tool categories by id.</summary>
        private readonly Hashtable m_categories = new Hashtable();

        /// <summary>Custom (non-document) views shown as children.</summary>
        private readonly ArrayList m_customViews = new ArrayList();

        /// <summary>Form properties of the views by view id, kept while the tabbed layout changes.</summary>
        private readonly Hashtable m_viewFormProps = new Hashtable();

        /// <summary>Temporary How buttons of the running tool.</summary>
        private readonly ArrayList m_temporaryHowButtons = new ArrayList();

        /// <summary>The How tools shown for the tool chosen last.</summary>
        private readonly ArrayList m_shownHowTools = new ArrayList();

        /// <summary>The What tools shown for the category chosen last.</summary>
        private readonly ArrayList m_shownWhatTools = new ArrayList();

        /// <summary>The ribbon tab that was selected before the selection tab was shown.</summary>
        private string m_tabBeforeSelection;

        /// <summary>The How tools shown for the mode chosen last.</summary>
        private readonly ArrayList tempModeTools = new ArrayList();

        /// <summary>Plug-in menus of the plug-in toolbar.</summary>
        private readonly List<MenuData> m_MenuAllData = new List<MenuData>();

        /// <summary>Plug-in state tools by key.</summary>
        private readonly List<KeyValuePair<string, ToolsData>> m_ToolStateToolCollection = new List<KeyValuePair<string, ToolsData>>();

        /// <summary>The modification categories' buttons, each with its tools.</summary>
        private readonly List<KeyValuePair<ToolBase, CategoryToolList>> _toolsMap = new List<KeyValuePair<ToolBase, CategoryToolList>>();

        /// <summary>Plug-in entries of the main menus, by key.</summary>
        private StringObjectDictionary _fileMenuPlugInEntries;
        private StringObjectDictionary _viewMenuPlugInEntries;
        private StringObjectDictionary _settingsMenuPlugInEntries;
        private StringObjectDictionary _outputMenuPlugInEntries;
        private StringObjectDictionary _helpMenuPlugInEntries;

        /// <summary>Images of the plug-in menu entries.</summary>
        private ImageList _imageListPlugInMenus;

        /// <summary>The taskbar's category popup.</summary>
        private PopupMenuTool ptTaskbarCategory;

        /// <summary>The tools of one modification category, each with its description.</summary>
        private class CategoryToolList : List<KeyValuePair<ToolBase, ToolsData>>
        {
        }

        #endregion

        /// <summary>The document that built-in printing prints.</summary>
        private Brivelin.CyCore.Printing.PrintDocument PageDocument
        {
            get { return m_printDocument; }
        }

        /// <summary>The tool of the given key, for the core and the plug-ins (which know no toolbar types).</summary>
        object IMDIParent.FindToolByID(string toolID)
        {
            return FindToolByID(toolID);
        }

        /// <summary>A click on any tool: handed to the handler that claims it.</summary>
        private void ButtonClick(ToolBase tool, MouseButtons mouseButtons)
        {
            if (tool == null)
            {
                return;
            }
            // The menus of the plug-ins, the toolbar and language lists and the menu bar tools claim their
            // clicks first; the built-in commands and the plug-ins' category tools take the rest.
            if (OnMenuItem_MessageEditWizards(tool, mouseButtons) || OnMenuItem_Message(tool) || OnToolbarMenu_Message(tool)
                || OnPlugInMenuItem_Message(tool) || (tool is StateButtonTool && OnLanguageTool_Message((StateButtonTool)tool))
                || OnToolbarVisibilityChange(tool) || OnMenuBar_MessageClickTool(tool, mouseButtons))
            {
                return;
            }
            HandleToolClick(tool, mouseButtons);
            CategoryToolClick(tool, mouseButtons);
        }

        #region Event switches

        /// <summary>Turns the ToolClick event off; returns whether it was on.</summary>
        private bool triggerChangeEvent()
        {
            bool enabled = utmMDIParentManagerBasis.EventManager.IsEnabled(ToolbarEventIds.ToolClick);
            utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
            return enabled;
        }

        private void setChangeEvent(bool enabled)
        {
            utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, enabled);
        }

        /// <summary>Marks changes as made by code; returns the previous mark.</summary>
        private bool setInternalEvents()
        {
            bool previous = m_InEvents;
            m_InEvents = true;
            return previous;
        }

        private void resetInternalEvents(bool previous)
        {
            m_InEvents = previous;
        }

        /// <summary>The status bar's visibility, kept across a UI update.</summary>
        private bool getStatusBar()
        {
            return _statusBar.Visible;
        }

        private void setStatusBar(bool visible)
        {
            _statusBar.Visible = visible;
        }

        #endregion

        #region How modes

        /// <summary>Hides the How tools of the mode or plug-in tool chosen before.</summary>
        private void ResetModeTools()
        {
            CELSIUSToolsThatAreVisibleBasedOnTheUserLevel();
            foreach (ToolBase tool in tempModeTools)
            {
                tool.InstanceProps.Visible = DefaultableBoolean.False;
            }
            tempModeTools.Clear();
        }

        /// <summary>A click on one of the shown How tools checks it among them.</summary>
        private bool HandleModeTools(ToolBase clickedTool, MouseButtons mouseButton)
        {
            return mouseButton == MouseButtons.Left && HandleModeTools(clickedTool);
        }

        private bool HandleModeTools(ToolBase clickedTool)
        {
            if (!tempModeTools.Contains(clickedTool) || !(clickedTool is StateButtonTool))
            {
                return false;
            }
            foreach (ToolBase tool in tempModeTools)
            {
                var stateButton = tool as StateButtonTool;
                if (stateButton != null)
                {
                    stateButton.Checked = tool == clickedTool;
                }
            }
            sLastUsedTool = clickedTool.Key;
            return true;
        }

        /// <summary>The ribbon and classic toolbar entries switch the layout.</summary>
        private bool HandleGUIInterfaceSwitching(ToolBase clickedTool)
        {
            if (clickedTool.Key != "UIRibbon" && clickedTool.Key != "UIToolbars" && clickedTool.Key != "UIToolBars")
            {
                return false;
            }
            var stateButton = clickedTool as StateButtonTool;
            bool ribbon = clickedTool.Key == "UIRibbon" ? stateButton == null || stateButton.Checked : stateButton != null && !stateButton.Checked;
            if (ribbon != m_ribbonMode)
            {
                m_ribbonMode = ribbon;
                showRibbonToolbars(true);
            }
            return true;
        }

        /// <summary>Moving by a typed distance needs the CAD engine's input; it is not claimed.</summary>
        private bool HandleMoveBy(StateButtonTool clickedTool)
        {
            return false;
        }

        /// <summary>Moving to a typed position needs the CAD engine's input; it is not claimed.</summary>
        private bool HandleMoveTo(ToolBase clickedTool)
        {
            return false;
        }

        /// <summary>Setting the cursor to a typed position needs the CAD engine's input; it is not claimed.</summary>
        private bool HandleSetCursorPos(ToolBase clickedTool, MouseButtons mouseButton)
        {
            return false;
        }

        /// <summary>The metric input popup needs the CAD engine's input; it is not claimed.</summary>
        private bool HandleMetricPopupMenu(ToolBase clickedTool)
        {
            return false;
        }

        /// <summary>A tool that no handler claimed: the How tools of the running tool get it through their buttons.</summary>
        private void HandleResultTools(ToolBase item, MouseButtons mouseButton)
        {
        }

        /// <summary>A state button of a toolbar checks itself among the toolbar's state buttons.</summary>
        private void HandleGUIChecked(ToolBase item)
        {
            if (item is StateButtonTool && item.OwningToolbar != null && item.OwningToolbar.Key == "How")
            {
                CheckExclusiveTool(item, item.OwningToolbar, true);
            }
        }

        #endregion

        #region Tools on the active document

        /// <summary>Aborts the running tools; clicks then select objects.</summary>
        private void StartSelection()
        {
            ResetToolStack();
            SetSelectionMode(true);
        }

        private void ResetSelectionState()
        {
            _selectButton.Checked = true;
        }

        private void ResetToolStack()
        {
            var view = ActiveMdiChild as IView;
            if (view != null && view.Document != null)
            {
                view.Document.ToolStack.AbortAllTools();
            }
        }

        private void activateSectionViewInteraction()
        {
            Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(ActiveMdiChild as IView);
        }

        private void stopSectionViewInteraction()
        {
            ResetToolStack();
        }

        /// <summary>Selecting objects by a value needs the CAD engine's object queries; nothing is selected.</summary>
        private void mm_EntitySelectByValueToolStripMenuItemClicked()
        {
        }

        #endregion

        #region Layout

        /// <summary>Removes the saved classic toolbar layout (switching to the ribbon).</summary>
        private void clearCategoryToolbars(CyConfigCategory category)
        {
            category.Categories.RemoveAll(c => c.Name.StartsWith("Toolbar:", StringComparison.Ordinal));
        }

        /// <summary>Enables the status panels that need a document.</summary>
        private void UpdateStatusGroup(bool isDocumentAvailable)
        {
            _statusCoordX.Visible = _statusCoordY.Visible = _statusCoordZ.Visible = isDocumentAvailable;
        }

        /// <summary>The toolbars' rows follow their docked rows; nothing to limit.</summary>
        private void SetMaxRows()
        {
        }

        /// <summary>The dock areas keep their designer sizes.</summary>
        private void SetMaximumDockableAreaSize()
        {
        }

        /// <summary>Writes the configuration (toolbar layout and settings) to its file.</summary>
        private void SaveFoilConfigSettings(bool saveToolbars)
        {
            if (saveToolbars)
            {
                saveToolbarsAndToolbarManagerState();
            }
            else
            {
                GlobalConfig.UserConfig.PersistChanges();
            }
        }

        #endregion
    }
}
