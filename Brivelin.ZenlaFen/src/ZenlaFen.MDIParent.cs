using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI;
using Brivelin.CyUtil;

using Appearance = Infragistics.Win.Appearance;


namespace Brivelin.ZenlaFen {
    /// <summary>
    /// The main mdi parent form which hosts the documents, the toolbars and the ribbon
    /// </summary>
    public  partial class MDIParent : Form, IMDIParent {
        /// <summary>
        /// Adds a tool to the CategoryAndToolsImageList using the provided categoryID and adds the new tool as a child
        /// to the tool identified by the parentToolID.
        /// If parentToolID == Guid.Empty the new toolitem will be directly under the provided ribbon+ribbonGroupKey (if available) or default location (if not provided)
        /// as seen for example with the BasicEditTools on the 'Edit' ribbonTab ('EditGroup' Instance-Group+ButtonGroup)
        /// </summary>
        public  void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData, ApplicationRibbonTabs ribbon,
                                          string ribbonGroupKey) {
            if (toolImages == null || toolData == null) {
                return;
            }
            // Flag to store if the screen should update at the end
            var previousUpdateEnabled = true;
            try {
                // Disable the screen's update until all of the operations are completed
                previousUpdateEnabled = BeginUpdateAndDisableToolClickEvent();

                // Retrieve the category object based on the categoryID
                if (!(this.m_categories[categoryID] is CategoryToolsData categoryDesc)) {
                    return;
                }

                // Add the Image of the tool and any sub-tools to the Category's image list
                toolData.ToolImageIndex =
                        categoryDesc.CategoryAndToolsImageList.Images.Add(toolImages.Images[toolData.ToolImageIndex],
                                                                               toolImages.TransparentColor);

                if (toolData.SubOrHowTools != null) {
                    // Images are copied for only two levels below the tool. Tools nested any
                    // deeper keep their original toolImages index.
                    foreach (var subTool in toolData.SubOrHowTools) {
                        subTool.ToolImageIndex =
                                categoryDesc.CategoryAndToolsImageList.Images.Add(toolImages.Images[subTool.ToolImageIndex],
                                                                                       toolImages.TransparentColor);

                        if (subTool.SubOrHowTools != null) {
                            foreach (var lastSubMenu in subTool.SubOrHowTools) {
                                lastSubMenu.ToolImageIndex =
                                        categoryDesc.CategoryAndToolsImageList.Images.Add(
                                                toolImages.Images[lastSubMenu.ToolImageIndex], toolImages.TransparentColor);
                            }
                        }
                    }
                }

                // Check to see if the tool is a main tool or a child tool
                if (parentToolID == Guid.Empty) {
                    categoryDesc.CategoryTools.Add(toolData);

                    // Add the new tool to the tool manager and to any required ribbon
                    var foundPrevGroup = false;
                    // A fresh false flag is passed, so whatever the call leaves in foundPrevGroup
                    // is not used here.
                    this.buildPopupSubToolbar(ref foundPrevGroup, categoryDesc.CategoryAndToolsImageList, toolData, ribbon, ribbonGroupKey);
                }
                else {
                    // Find the parent tool description object
                    var parentDesc = categoryDesc.CategoryTools[parentToolID];

                    // Check if the desired tool is a child of a child
                    if (parentDesc == null) {
                        foreach (var subToolDesc in categoryDesc.CategoryTools) {
                            if (subToolDesc.SubOrHowTools != null) {
                                parentDesc = subToolDesc.SubOrHowTools[parentToolID];

                                if (parentDesc != null) {
                                    break;
                                }
                            }
                        }
                    }

                    // We didn't find the parent desc, just return
                    if (parentDesc == null) {
                        return;
                    }

                    // Create a variable to store if the sub tool has to be created
                    var addNewSubTool = false;

                    // Check if the parent tool already had a sub tool
                    if (parentDesc.SubOrHowTools == null) {
                        addNewSubTool = true;
                        parentDesc.SubOrHowTools = new ToolsDataList(1);
                    }

                    // Find the ribbon tab to which we must add the tool
                    var ribbonToolTab = this.getRibbonTabFromApplicationRibbonTab(ribbon);

                    // Add the tool to the parent desc collection
                    parentDesc.SubOrHowTools.Add(toolData);

                    // Check if the parent tool is a submenu
                    if (parentDesc.ToolType == ToolsData.TypeOfTool.SubMenu) {                   
                        // Now add the tool to the parent popup menu tools collection

                        // Retrieve the parent tool for the items
                        var toParentTool = this._whatBar.Tools[parentToolID.ToString()];

                        ToolBase newSubTool;
                        var appearance = new Appearance();

                        // Add the tool to the tools manager
                        // Depending on the tooldata type
                        if (toolData.ToolType == ToolsData.TypeOfTool.StateTool) {
                            // State tools are toggled and can have 2 state 


                            newSubTool = new StateButtonTool(toolData.ToolID.ToString());
                        }
                        else if (toolData.ToolType == ToolsData.TypeOfTool.ButtonTool) {
                            // Button tools have only 1 'state'

                            newSubTool = new ButtonTool(toolData.ToolID.ToString());
                        }
                        else if (toolData.ToolType == ToolsData.TypeOfTool.SubMenu) {
                            // SubMenu is like a ButtonTool, but has the function to display a submenu
                            newSubTool = new PopupMenuTool(toolData.ToolID.ToString());
                        }
                        else {
                            return;
                        }

                        //// Associate the right image with the tool
                        appearance.Image = categoryDesc.CategoryAndToolsImageList.Images[toolData.ToolImageIndex];
                        newSubTool.SharedProps.AppearancesSmall.Appearance = appearance;

                        //// Define the tool caption and text
                        newSubTool.SharedProps.Caption = toolData.ToolName;
                        newSubTool.SharedProps.CustomizerCaption = toolData.ToolName;

                        //// Check a state tool that is the first of its sub tools
                        if (toolData == parentDesc.SubOrHowTools[0] && newSubTool is StateButtonTool) {
                            ((StateButtonTool) newSubTool).Checked = true;
                        }

                        //// Add the tool to the tools manager
                        this.utmMDIParentManagerBasis.Tools.Add(newSubTool);

                        //// Add the tool to the parent's popup tools collection
                        var childTool = ((PopupMenuTool) toParentTool).Tools.AddTool(newSubTool.Key);
                        if (childTool != null && toolData.FirstInGroup) {
                            childTool.InstanceProps.IsFirstInGroup = true;
                        }

                        // Tools with their own sub tools also need those children registered in
                        // the main tools manager, and no ribbon placement is requested for them.
                        if (toolData.SubOrHowTools != null) {
                            // We are dealing with a subtool of a subtool - add any additional necessary items to the main tools manager
                            buildPopupSubToolbar(categoryDesc.CategoryAndToolsImageList, toolData, null, ApplicationRibbonTabs.None, string.Empty);
                        }
                    }
                    else {
                        createTool(categoryDesc.CategoryAndToolsImageList, toolData, addNewSubTool, null, ApplicationRibbonTabs.None, null);
                    }

                    // This part runs for both branches above. It depends on the parent's ribbon
                    // tool type, not its toolbar type.
                    if (parentDesc.RibbonToolType == ToolsData.TypeOfTool.SubMenu) {
                        // Ribbon tools use keys made of tab key plus guid, so they stay separate
                        // from toolbar tools keyed by the bare guid. With no ribbon tab there is
                        // nothing to look up.
                        var ribbonToolTabTool = ribbon != ApplicationRibbonTabs.None
                                        ? this.utmMDIParentManagerBasis.Tools[ribbonToolTab.Key + parentToolID]
                                        : null;

                        if (ribbonToolTabTool != null) {
                            var ribbonPopupMenu = ribbonToolTabTool as PopupMenuTool;

                            if (ribbonPopupMenu != null) {
                                // We are dealing with a popupmenu - check if this tool has toolorhowtools too
                                if (toolData.SubOrHowTools != null && toolData.SubOrHowTools.Count > 0) {
                                    // This tool is a popupmenu for the ribbon as well
                                    var ribbonNewChildPopupMenu = new PopupMenuTool(ribbonToolTab.Key + toolData.ToolID);

                                    // Add a image for the parent popup menu and add it and any subtools to the common ribbon toolManager
                                    var appearance = new Appearance();
                                    appearance.Image =
                                            categoryDesc.CategoryAndToolsImageList.Images[toolData.ToolImageIndex];
                                    ribbonNewChildPopupMenu.SharedProps.AppearancesSmall.Appearance = appearance;
                                    ribbonNewChildPopupMenu.SharedProps.Caption = toolData.ToolName;
                                    ribbonNewChildPopupMenu.SharedProps.CustomizerCaption = toolData.ToolName;

                                    //// Add the tool to the tools manager
                                    this.utmMDIParentManagerBasis.Tools.Add(ribbonNewChildPopupMenu);

                                    // Add the new item to the popup menu
                                    ribbonPopupMenu.Tools.Add(ribbonNewChildPopupMenu);


                                    // Finally - add the subtools of the tool to the popup menu
                                    foreach (var subTags in toolData.SubOrHowTools) {
                                        // Only sub tools already registered in the tools manager
                                        // are placed on the ribbon popup. Any others are skipped
                                        // without a message.
                                        if (this.utmMDIParentManagerBasis.Tools.Exists(subTags.ToolID.ToString())) {
                                            ribbonNewChildPopupMenu.Tools.Add(this.utmMDIParentManagerBasis.Tools[subTags.ToolID.ToString()]);
                                        }
                                    }
                                }
                                else {
                                    // This tool doesn't have any subtools - we just add it to the popup menu normally
                                    if (this.utmMDIParentManagerBasis.Tools.Exists(toolData.ToolID.ToString())) {
                                        ribbonPopupMenu.Tools.Add(this.utmMDIParentManagerBasis.Tools[toolData.ToolID.ToString()]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally {
                // Restore the prevoius update screen status
                EndUpdateAndReenableToolClickEvent(previousUpdateEnabled);

            }
        }

        /// <summary>
        /// Can enable or disable a 'tool' which could be a ButtonTool, StateButton or a PopupMenu.
        /// </summary>
        public  void CategoryEnableTool(Guid guid, bool enable) {
            // Check the guid
            if (guid == Guid.Empty) {
                // An empty guid is rejected with an exception. An unknown but non-empty guid is
                // ignored.
                throw new BaseArgumentOutOfRangeException("guid");
            }

            // Get the unique guid string associated with the tool
            var guidString = guid.ToString();

            // Get a reference to the tool
            var tool = this.utmMDIParentManagerBasis.Tools[guidString];

            // Enable/Disable the tool
            if (tool != null) {
                tool.SharedProps.Enabled = enable;
            }
        }

        /// <summary>
        /// Can enable or disable a 'tool' which could be a ButtonTool, StateButton or a PopupMenu denoted by it's guid in string format.
        /// </summary>
        public  void CategoryEnableTool(string guidString, bool enable) {
            // Check the guid string
            if (guidString == string.Empty) {
                throw new BaseArgumentOutOfRangeException("guidString");
            }

            // Get a reference to the tool
            var tool = this.utmMDIParentManagerBasis.Tools[guidString];

            // Enable/Disable the tool
            if (tool != null) {
                tool.SharedProps.Enabled = enable;
            }
        }

        /// <summary>
        /// Adds a temporary 'How' button derived from the ButtonDescriptor to the HowTool toolbar.
        /// A button whose guid already exists is not added again
        /// </summary>
        public  void AddTemporaryHowButton(ButtonDescriptor buttonDescriptor) {
            var appearance = new Appearance();
            //// Create a new tool, depending on the type
            // i.e. PopupMenu type creates a Tool with submenu etc.
            ToolBase newTool;
            if (buttonDescriptor.ButtonType == ButtonType.StateButton) {
                newTool = new StateButtonTool(buttonDescriptor.ButtonGuid.ToString());
            }
            else if (buttonDescriptor.ButtonType == ButtonType.Button) {
                newTool = new ButtonTool(buttonDescriptor.ButtonGuid.ToString());
            }
            else if (buttonDescriptor.ButtonType == ButtonType.PopupMenu) {
                newTool = new PopupMenuTool(buttonDescriptor.ButtonGuid.ToString());
            }
            else {
                return; //no known type known - return
            }
            //// Associate the right image with the tool
            appearance.Image = buttonDescriptor.ButtonImage;
            newTool.SharedProps.AppearancesSmall.Appearance = appearance;

            //// Define the tool caption and text
            newTool.SharedProps.Caption = "temp" + buttonDescriptor.ToolTip;
            newTool.SharedProps.CustomizerCaption = newTool.SharedProps.Caption;

            //// Finally set the visibility and add the tool to the toolbar
            newTool.InstanceProps.Visible = DefaultableBoolean.True;
            try {
                // The tool object is always built, but it is registered only when no tool with
                // that guid key exists, so repeat calls leave the first button in place.
                if (!this.utmMDIParentManagerBasis.Tools.Exists(newTool.Key)) {
                    this.utmMDIParentManagerBasis.Tools.Add(newTool);
                    this._howBar.Tools.AddTool(newTool.Key);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        public  void RemoveTemporaryHowButton(Guid guid) {
            // An empty guid throws. A guid that is not registered does nothing.
            if (guid == Guid.Empty) {
                throw new BaseArgumentException("Empty Guid not accepted.", "guid");
            }

            var key = guid.ToString();
            if (this.utmMDIParentManagerBasis.Tools.Exists(key)) {
                var tool = this.utmMDIParentManagerBasis.Tools[key];
                if (tool != null) {
                    // The toolbar instance is removed before the tool is removed from the tools
                    // manager that owns it.
                    this._howBar.Tools.Remove(tool);
                    this.utmMDIParentManagerBasis.Tools.Remove(tool);
                }
            }
        }

        /// <summary>
        /// The updateToolbarsManager argument is not read here.
        /// </summary>
        public  void UpdateModificationHowButtons(bool updateToolbarsManager) {
            var doc = Brivelin.CyCore.Application.ActiveDocument;

            // we need to know the current modifications of the selected objects
            BaseObjectCollList selObjs = null;
            // With no active document the flags stay at their default and selObjs stays null, so
            // every selection-dependent button below is disabled and the edit tab is hidden.
            var allModificationFlags = default(Modifications);
            var selObjsAreOneGroup = false;

            if (doc != null) {
                allModificationFlags = doc.GetSelectedObjectsModifications();
                selObjs = doc.SelectedObjects;
                selObjsAreOneGroup = doc.SelectedObjectsAreOneGroup;
            }

            // Flag to store if the screen should update at the end
            var previousUpdateEnabled = true;
            try {
                // Disable the screen's update until all of the operations are completed
                previousUpdateEnabled = BeginUpdateAndDisableToolClickEvent();

                // Buttons are matched by fixed key strings. Renaming a tool key means changing it
                // here too.
                foreach (var tool in this._howBar.Tools) {
                    if (tool.Key == "MoveSelection" || tool.Key == "MoveSelectionPoint") {
                        // Move buttons are enabled when either the Move or the Rotate flag is
                        // present.
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Rotate | Modifications.Move));
                    }
                    else if (tool.Key == "RotateSelectionViewPlane" || tool.Key == "RotateSelectionPointViewPlane") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.RotateViewPlane));
                    }
                    else if (tool.Key == "RotateSelectionXAxis" || tool.Key == "RotateSelectionXPointAxis") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.RotateXAxis));
                    }
                    else if (tool.Key == "RotateSelectionYAxis" || tool.Key == "RotateSelectionYPointAxis") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.RotateYAxis));
                    }
                    else if (tool.Key == "RotateSelectionZAxis" || tool.Key == "RotateSelectionZPointAxis") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.RotateZAxis));
                    }
                    else if (tool.Key == "DrawingPriorityMax" || tool.Key == "DrawingPriorityMin" || tool.Key == "DrawingPriorityUp" ||
                             tool.Key == "DrawingPriorityDown") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Priority));
                    }
                    else if (tool.Key == "GroupObjects") {
                        // we can group if more than one objects selected
                        this.EnableOrDisableTool(tool, (selObjs != null) && (selObjs.Count > 1) && !selObjsAreOneGroup);
                    }
                    else if (tool.Key == "UngroupObjects") {
                        // we can ungroup if one group is selected
                        this.EnableOrDisableTool(tool, selObjsAreOneGroup);
                    }
                    else if (tool.Key == "MultiCopySelection") {
                        // Multi-copy requires exactly one selected object.
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.CopyMultiple) && (selObjs != null) && (selObjs.Count == 1));
                    }
                    else if (tool.Key == "CopySelectionPoint") {
                        // Copy-by-point requires both a move or rotate flag and a copy flag.
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Rotate | Modifications.Move) &&
                                                                   FlagSet.AnyFlagsSet(allModificationFlags, Modifications.CopyMove | Modifications.CopyMultiple));
                    }
                    else if (tool.Key == "AssignProperties") {
                        // Assign properties requires the Unknown flag and exactly one selected
                        // object.
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Unknown) && (selObjs != null) && (selObjs.Count == 1));
                    }
                    else if (tool.Key == "MirrorAxis") {
                        // Mirroring about an axis accepts any selection. Mirroring at the centre,
                        // in the checks below, requires exactly one selected object.
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Mirror) && (selObjs != null));
                    }
                    else if (tool.Key == "MirrorAtCenter") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Mirror) && (selObjs != null) && (selObjs.Count == 1));
                    }
                    else if (tool.Key == "MirrorCopyCenter") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Mirror) && (selObjs != null) && (selObjs.Count == 1));
                    }
                    else if (tool.Key == "MirrorCopyAxis") {
                        this.EnableOrDisableTool(tool, FlagSet.AnyFlagsSet(allModificationFlags, Modifications.Mirror) && (selObjs != null));
                    }
                }

                // Check to see if the edit selection tab exists
                if (this.utmMDIParentManagerBasis.Ribbon.Tabs.Exists("RibbonEditSelection")) {
                    // The currently selected tab is remembered, unless it is the edit tab itself,
                    // so that it can be restored when the selection no longer allows edits.
                    if (this.utmMDIParentManagerBasis.Ribbon.SelectedTab.Key != "RibbonEditSelection") {
                        this.m_tabBeforeSelection = this.utmMDIParentManagerBasis.Ribbon.SelectedTab.Key;
                    }

                    // A selection with any modification flag shows the edit tab. With no flags the
                    // edit tab is hidden.
                    this.utmMDIParentManagerBasis.Ribbon.Tabs["RibbonEditSelection"].Visible = allModificationFlags > 0;

                    if (allModificationFlags > 0) {
                        this.utmMDIParentManagerBasis.Ribbon.SelectedTab = this.utmMDIParentManagerBasis.Ribbon.Tabs["RibbonEditSelection"];
                    } else {
                        // This assumes this.m_tabBeforeSelection already holds a valid tab key. It is set above
                        // whenever another tab was selected.
                        this.utmMDIParentManagerBasis.Ribbon.SelectedTab = this.utmMDIParentManagerBasis.Ribbon.Tabs[this.m_tabBeforeSelection];
                    }
                }
            }
            finally {
                EndUpdateAndReenableToolClickEvent(previousUpdateEnabled);
            }
        }
        /// <summary>
        /// Sets the mode for 'selection of how' (i.e. select 'how' on next objects that are selected) 
        /// </summary>
        public  void SetSelectionMode(bool updateToolbarsManager) {
            // Flag to store if the screen should update at the end
            var previousUpdateEnabled = true;
            try {
                // Disable the screen's update until all of the operations are completed
                previousUpdateEnabled = BeginUpdateAndDisableToolClickEvent();

                // The selection state is reset before the How buttons are changed, and the
                // modification buttons are recalculated at the end against that reset state.
                ResetSelectionState();

                // uncheck grab selection mode button
                CheckExclusiveTool(this._selectButton, this._whatBar, false);

                // reset all modification How buttons
                this.CELSIUSToolsThatAreVisibleBasedOnTheUserLevel();

                foreach (var howBarTool in this._howBar.Tools) {
                    // Only the first tool keyed "SelectHow1" is shown, checked and added to
                    // this.m_shownHowTools. The cast assumes it is a StateButtonTool.
                    if (howBarTool.Key == "SelectHow1") {
                        howBarTool.InstanceProps.Visible = DefaultableBoolean.True;
                        howBarTool.SharedProps.Enabled = true;
                        this.m_shownHowTools.Add(howBarTool);
                        ((StateButtonTool) howBarTool).Checked = true;
                        break;
                    }
                }

                // This is called while updating is already suspended. It does its own Begin and
                // End update, which returns the suspended state, so the outer EndUpdate still
                // restores the original state.
                this.UpdateModificationHowButtons(false);
            }
            finally {
                // Restore the prevoius update screen status
                EndUpdateAndReenableToolClickEvent(previousUpdateEnabled);
            }
        }
    }
}
