/*
 * Refreshes the main MDI window to match the open documents. UpdateUI sets every toolbar, ribbon
 * and menu tool by whether any document is open, and builds lists of keys that SetToolState treats
 * specially. UpdateDocumentUI fills the viewpoint combo from the active document, and
 * UpdateTitleBar sets the caption. Other members add, activate and remove dockable toolbox panes,
 * read and set state-button checks, and register plug-in categories and tools. CategoryAddTools
 * fills m_categories, which UpdateUI and CategoryUpdateTool later read. UpdateUI, UpdateDocumentUI
 * and CategoryAddTools each read getStatusBar first and pass that value back to setStatusBar in a
 * finally block, so it is restored even when the body throws.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen
{
  public partial class MDIParent : Form, IMDIParent
  {
    /// <summary>
    /// Recomputes every bar from one flag, whether Application.DocList has any entries.
    /// SetToolState decides what happens to each tool, and the keys in removeToolList get its
    /// special treatment. The ribbon entries added to removeToolList further down come after the
    /// main, standard and window bars have been processed, so only the ribbon pass inside the
    /// _plugInBar block sees those extra IDs.
    /// </summary>
    public void UpdateUI()
    {
      bool isVisible = true;
      try
      {
        // isVisible starts as true, so if getStatusBar throws, the finally block passes true to
        // setStatusBar.
        isVisible = getStatusBar();
        bool isDocumentAvailable = Application.DocList.Count > 0;
        if (!isDocumentAvailable)
        {
          // The select button is cleared as an exclusive tool on _whatBar before being unchecked
          // directly.
          CheckExclusiveTool(this._selectButton, this._whatBar, false);
          this._selectButton.Checked = false;
        }
        ArrayList removeToolList = new ArrayList();
        // remove from Ribbon and Toolbars, when no document is available
        if (!isDocumentAvailable)
        {
          // These fixed keys are collected only when no document is open, together with the
          // language entries and the always-active plug-in entries gathered below.
          removeToolList.Add("Open");
          removeToolList.Add("New");
          removeToolList.Add("Licensing");
          removeToolList.Add("Exit");
          removeToolList.Add("StatusBar");
          removeToolList.Add("MRUFiles");
          removeToolList.Add("HelpContent");
          removeToolList.Add("HelpIndex");
          removeToolList.Add("HelpFind");
          removeToolList.Add("HelpInfo");
          removeToolList.Add("TrainingVideos");
          removeToolList.Add("UIRibbon");
          removeToolList.Add("UIToolBars");
          removeToolList.Add("ViewToolbars");
          // Each child of the Language popup is listed by its key. If "Language" is missing or is
          // not a PopupMenuTool, no language keys are added.
          PopupMenuTool ppLanguage = this.utmMDIParentManagerBasis.Tools["Language"] as PopupMenuTool;
          if (ppLanguage != null)
          {
            foreach (ToolBase languageTool in ppLanguage.Tools)
            {
              removeToolList.Add(languageTool.Key);
            }
          }
          if (_fileMenuPlugInEntries != null)
          {
            // The four plug-in entry collections are handled the same way. Only PlugInMenuEntry
            // values whose activation is AlwaysActive are listed, and null collections are
            // skipped.
            foreach (StringObjectPair pair in _fileMenuPlugInEntries)
            {
              PlugInMenuEntry entry = pair.Value as PlugInMenuEntry;
              if (entry != null && entry.Activate == MenuEntryActivation.AlwaysActive)
              {
                removeToolList.Add(entry.Key);
              }
            }
          }
          if (this._viewMenuPlugInEntries != null)
          {
            foreach (StringObjectPair pair in this._viewMenuPlugInEntries)
            {
              PlugInMenuEntry entry = pair.Value as PlugInMenuEntry;
              if (entry != null && entry.Activate == MenuEntryActivation.AlwaysActive)
              {
                removeToolList.Add(entry.Key);
              }
            }
          }
          if (this._settingsMenuPlugInEntries != null)
          {
            foreach (StringObjectPair pair in this._settingsMenuPlugInEntries)
            {
              PlugInMenuEntry entry = pair.Value as PlugInMenuEntry;
              if (entry != null && entry.Activate == MenuEntryActivation.AlwaysActive)
              {
                removeToolList.Add(entry.Key);
              }
            }
          }
          if (this._helpMenuPlugInEntries != null)
          {
            foreach (StringObjectPair pair in this._helpMenuPlugInEntries)
            {
              PlugInMenuEntry entry = pair.Value as PlugInMenuEntry;
              if (entry != null && entry.Activate == MenuEntryActivation.AlwaysActive)
              {
                removeToolList.Add(entry.Key);
              }
            }
          }
        }
        if (this._mainMenubar != null)
        {
          foreach (ToolBase tool in this._mainMenubar.Tools)
          {
            // Main menu tools pass false as the second argument, where the standard and plug-in
            // bars pass true. What that flag means is defined in SetToolState.
            SetToolState(tool, false, isDocumentAvailable, true, false, removeToolList);
          }
        }
        if (this._standardBar != null)
        {
          foreach (ToolBase tool in this._standardBar.Tools)
          {
            // Undo and Redo take the open-document branch with the document flag forced to false
            // whenever _listBox1 or _listBox2 has no items. This keeps them off even when a document is open.
            if (tool.Key == "Undo" && this._listBox1.Items.Count == 0 ||
                tool.Key == "Redo" && this._listBox2.Items.Count == 0)
            {
              SetToolState(tool, true, false, true, false, removeToolList);
            }
            else
            {
              SetToolState(tool, true, isDocumentAvailable, true, false, removeToolList);
            }
          }
          if (isDocumentAvailable)
          {
            // Runs only when a document is open and _standardBar exists.
            SetMaxRows();
          }
        }
        if (_windowBar != null)
        {
          foreach (ToolBase tool in _windowBar.Tools)
          {
            // This one tool is the only entry in _windowBar that is always updated as if a document were
            // available, and it alone gets the remove list. Every other _windowBar tool gets null.
            if (tool.Key == new Guid("{10B2936B-B8B9-45B0-B339-241F221F117F}").ToString())
            {
              SetToolState(tool, false, true, false, false, removeToolList);
            }
            else
            {
              // A null list means no key in _windowBar gets the special handling that the listed keys
              // receive.
              SetToolState(tool, true, isDocumentAvailable, true, false, null);
            }
          }
        }
        if (this._whatBar != null)
        {
          // "Tools" is the only key listed for _whatBar, and only when no document is open.
          ArrayList categorieToolsToRemove = new ArrayList();
          if (!isDocumentAvailable)
          {
            categorieToolsToRemove.Add("Tools");
          }
          foreach (ToolBase tool in this._whatBar.Tools)
          {
            SetToolState(tool, true, isDocumentAvailable, true, true, categorieToolsToRemove);
          }
        }
        if (this._howBar != null)
        {
          foreach (ToolBase tool in this._howBar.Tools)
          {
            // The how bar passes false as the fourth argument and no list, unlike the what bar and
            // plug-in bar.
            SetToolState(tool, true, isDocumentAvailable, false, true, null);
          }
          // m_shownHowTools is cleared on every call in which _howBar exists.
          this.m_shownHowTools.Clear();
        }
        // _selectButton is checked only when exactly one document is open and that document has exactly one
        // view. With no document it was unchecked above.
        if (isDocumentAvailable && Application.DocList.Count == 1)
        {
          Document theDocument = Application.DocList[0] as Document;
          if (theDocument != null && theDocument.Views.Count == 1)
          {
            this._selectButton.Checked = true;
          }
        }
        // remove from Ribbon and Toolbars, all Plugin-Application-Tools
        foreach (RibbonGroupData rdata in this.m_ribbonDescriptorIds)
        {
          foreach (MenuEntry entry in rdata.MenuEntries)
          {
            if (!entry.DocumentRelated && !removeToolList.Contains(entry.EntryID))
            {
              removeToolList.Add(entry.EntryID);
            }
          }
          if (!rdata.DocumentRelated)
          {
            foreach (ToolsData tdata in rdata.ToolsDataList)
            {
              removeToolList.Add(tdata.ToolID.ToString());
            }
          }
        }
        if (this._plugInBar != null)
        {
          ArrayList toolRemoveList = new ArrayList();
          if (!isDocumentAvailable)
          {
            // With no document, each category that is not document-related contributes its own ID,
            // then each tool ID, then each of that tool's SubOrHowTools IDs. For a category C with
            // tool T1 that has subs S1 and S2, the list gets C, T1, S1, S2. toolRemoveList[0] is
            // therefore the first such category in the order m_categories.Values yields.
            foreach (object obj in this.m_categories.Values)
            {
              CategoryToolsData cData = obj as CategoryToolsData;
              if (cData != null && cData.DocumentRelated == false)
              {
                toolRemoveList.Add(cData.CategoryID.ToString());
                if (cData.CategoryTools != null)
                foreach (ToolsData tData in cData.CategoryTools)
                {
                  toolRemoveList.Add(tData.ToolID.ToString());
                  foreach (ToolsData stData in tData.SubOrHowTools)
                  {
                    toolRemoveList.Add(stData.ToolID.ToString());
                  }
                }
              }
            }
          }
          foreach (ToolBase tool in this._plugInBar.Tools)
          {
            SetToolState(tool, true, isDocumentAvailable, true, true, toolRemoveList);
          }
          // The ribbon pass receives both lists, the extended removeToolList and the plug-in
          // category keys.
          ArrayList unhideToolList = new ArrayList();
          unhideToolList.AddRange(removeToolList);
          unhideToolList.AddRange(toolRemoveList);
          foreach (RibbonTab tab in utmMDIParentManagerBasis.Ribbon.Tabs)
          {
            foreach (RibbonGroup group in tab.Groups)
            {
              foreach (ToolBase tool in group.Tools)
              {
                SetToolState(tool, true, isDocumentAvailable, true, true, unhideToolList);
              }
            }
          }
          // set category dropdown default tool
          ToolBase defaultTool = null;
          // With no document, the first collected category becomes the dropdown default.
          // Otherwise, or when that key is not in _plugInBar, the first _plugInBar tool is used.
          if (!isDocumentAvailable && toolRemoveList.Count > 0)
          {
            defaultTool = this._plugInBar.Tools[toolRemoveList[0] as string];
          }
          if (defaultTool == null && this._plugInBar.Tools.Count > 0)
          {
            defaultTool = this._plugInBar.Tools[0];
          }
          if (defaultTool != null)
          {
            // The default tool is made the exclusive checked tool on both the plug-in bar and the
            // what bar.
            CheckExclusiveTool(defaultTool, this._plugInBar, false);
            CheckExclusiveTool(defaultTool, this._whatBar, false);
            this._toolsMenuButton.SharedProps.AppearancesSmall.Appearance.Image = defaultTool.SharedProps.AppearancesSmall.Appearance.Image;
            this._toolsMenuButton.SharedProps.Caption = defaultTool.SharedProps.Caption;
            // Called only when a default tool was found, after the menu button's caption and image
            // have changed.
            SetMaximumDockableAreaSize();

            // Running the default tool as a left click keeps the active category in step with the
            // caption and image copied to _toolsMenuButton above.
            this.ButtonClick(defaultTool, MouseButtons.Left);
          }
        }
        if (this._modificationBar != null)
        {
          foreach (ToolBase tool in this._modificationBar.Tools)
          {
            // Modification bar tools bypass SetToolState: each is only enabled or disabled, with
            // no remove list.
            tool.SharedProps.Enabled = isDocumentAvailable;
          }
        }
        if (this._plugInMenuBar != null)
        {
          // The status group is updated only when the plug-in menu bar exists.
          UpdateStatusGroup(isDocumentAvailable);
        }
      }
      finally
      {
        setStatusBar(isVisible);
      }
    }
    
    /// <summary>
    /// Uses the first BFoilInternal found in the active document's base objects and throws
    /// BaseNullReferenceException if there is none. In that case the combo is not refilled and
    /// UpdateModificationHowButtons is not called. The finally block still runs.
    /// </summary>
    public void UpdateDocumentUI()
    {
      bool isVisible = true;
      try
      {
        isVisible = getStatusBar();

        Document theDocument = Application.ActiveDocument;
        if (theDocument != null)
        {
          BFoilInternal internalFoil = null;
          foreach (IBaseObject ibase in theDocument.DocumentGroup.BaseObjectList)
          {
            internalFoil = ibase as BFoilInternal;
            if (internalFoil != null)
            {
              break;
            }
          }
          if (internalFoil == null)
          {
            throw new BaseNullReferenceException("UpdateDocumentUI: internalFoil is null!");
          }
          ValueList valueList = _viewPointCombo.ValueList;
          // The combo list is cleared before refilling, so stale viewpoints from a previous
          // document never remain.
          valueList.ValueListItems.Clear();
          ValueListItem setItem = null;
          foreach (IBaseObject foilBaseObject in internalFoil.BaseObjectList)
          {
            BViewPoint viewPoint = foilBaseObject as BViewPoint;
            if (viewPoint != null)
            {
              // Each BViewPoint child becomes one item, with the viewpoint object as its value and
              // its ObjectName as the shown text. Other object types are skipped, and items keep
              // the order of BaseObjectList.
              ValueListItem item = new ValueListItem();
              item.DataValue = viewPoint;
              item.DisplayText = viewPoint.Props.ObjectName;
              valueList.ValueListItems.Add(item);
            }
          }
          if (setItem != null)
          {
            this._viewPointCombo.SelectedItem  = setItem;
          }
        }
        else
        {
          this._viewPointCombo.ValueList.ValueListItems.Clear();
        }

        // With or without a document, the combo's text is reset to its tooltip text after the list
        // changes.
        this._viewPointCombo.Text = this._viewPointCombo.SharedProps.ToolTipText;
        UpdateModificationHowButtons(false);
      }
      finally
      {
        setStatusBar(isVisible);
      }
    }
    
    /// <summary>
    /// Example: with no DocumentFileName and a DocumentName of Doc1, the title becomes the caption
    /// followed by " - Doc1". Once a file name is set, it is shown instead. With no active
    /// document, only the caption is shown.
    /// </summary>
    public void UpdateTitleBar()
    {
      Document theDocument = Application.ActiveDocument;
      if (theDocument == null)
      {
        this.Text = VersionResources.Caption;
      }
      else
      {
        if (String.IsNullOrEmpty(theDocument.DocumentFileName))
        {
          this.Text = String.Format("{0} - {1}", VersionResources.Caption, theDocument.DocumentName);
        }
        else
        {
          this.Text = String.Format("{0} - {1}", VersionResources.Caption, theDocument.DocumentFileName);
        }
      }
    }

    /// <summary>
    /// Adds the item's control as a pane in the first dock area. It returns without action when
    /// there are no dock areas, when itemData or its Control is null, or when a pane with the same
    /// key already exists; only the duplicate case is logged.
    /// </summary>
    public void AddToolboxItem(ToolboxItemData itemData)
    {
      if (this._dockManager.DockAreas.Count == 0 || itemData == null)
      {
        return;
      }
      DockAreaPane steuelemente = this._dockManager.DockAreas[0];
      if (steuelemente != null && itemData.Control != null)
      {
        if (steuelemente.Panes.IndexOf(itemData.Key) >= 0)
        {

          Logging.Log(this, "AddToolboxItem", String.Format("Key {0} already exists.", itemData.Key), LoggingType.Warning);
          return;
        }
        // The ImageKey is looked up only when Image is set, and "imgReplacement" is used when that
        // lookup fails. If neither key is in the list, IndexOfKey leaves the index at -1.
        int imageIndex = -1;
        if (itemData.Image != null)
        {
          imageIndex = this._dockManager.ImageList.Images.IndexOfKey(itemData.ImageKey);
        }
        if (imageIndex < 0)
        {
          imageIndex = this._dockManager.ImageList.Images.IndexOfKey("imgReplacement");
        }
        DockableControlPane newElement = new DockableControlPane(itemData.Key, itemData.Text, itemData.Control);
        newElement.FlyoutSize = new System.Drawing.Size(195, -1);
        newElement.Size = new System.Drawing.Size(177, 455);
        // Any exception from adding the pane or setting its image is swallowed. If Add throws, the
        // image is not set.
        try
        {
          steuelemente.Panes.Add(newElement);
          newElement.Settings.Appearance.Image = imageIndex;
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Scans every pane without stopping, so if several panes hold the same control, the last one
    /// is activated. A warning is logged when nothing matches, with separate messages for a null
    /// control and an unmatched one.
    /// </summary>
    public void ActivateToolboxItem(Control control)
    {
      DockableControlPane element = null;
      DockAreaPane steuelemente = this._dockManager.DockAreas[0];
      if (steuelemente != null && control != null)
      {
        foreach (DockableControlPane child in steuelemente.Panes)
        {
          if (child != null && child.Control == control)
          {
            element = child;
          }
        }
      }
      if (element != null)
      {
        element.Activate();
      }
      else
      {
        if (control != null)
        {
          Logging.Log(this, "ActivateToolboxItem", String.Format("ToolboxItem with {0} not found.", control), LoggingType.Warning);
        }
        else
        {
          Logging.Log(this, "ActivateToolboxItem", "Delivered null reference.", LoggingType.Warning);
        }
      }
    }

    /// <summary>
    /// Uses the same search as ActivateToolboxItem but removes the matching pane. A control that is
    /// not found is ignored without logging.
    /// </summary>
    public void RemoveToolboxItem(Control control)
    {
      DockableControlPane element = null;
      DockAreaPane steuelemente = this._dockManager.DockAreas[0];
      if (steuelemente != null && control != null)
      {
        foreach (DockableControlPane child in steuelemente.Panes)
        {
          if (child != null && child.Control == control)
          {
            element = child;
          }
        }
      }
      if (element != null)
      {
        steuelemente.Panes.Remove(element);
      }
    }

    /// <summary>
    /// Returns false for an empty key, and for a key that FindStateButtonTool does not resolve to a
    /// state button.
    /// </summary>
    public bool GetToolCheckedState(string toolKey)
    {
      if (String.IsNullOrEmpty(toolKey))
      {
        return false;
      }
      StateButtonTool isButtonTool = FindStateButtonTool(this.utmMDIParentManagerBasis.Tools, toolKey);
      return (isButtonTool != null && isButtonTool.Checked);
    }
    
    public void SetToolCheckedState(string toolKey, bool checkedState)
    {
      if (String.IsNullOrEmpty(toolKey))
      {
        return;
      }
      try
      {
        // ToolClick events are switched off while Checked changes, so setting the state in code
        // does not run the click handlers. The finally block switches them back on even if the
        // lookup throws.
        this.utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
        StateButtonTool isButtonTool = FindStateButtonTool(this.utmMDIParentManagerBasis.Tools, toolKey);
        if (isButtonTool != null)
        {
          isButtonTool.Checked = checkedState;
        }
      }
      finally
      {
        this.utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
      }
    }

    public ToolBase FindToolByID(string toolID)
    {
      // Checking Exists first means a missing ID returns null rather than going through the
      // indexer.
      if (this.utmMDIParentManagerBasis.Tools.Exists(toolID))
      {
        return this.utmMDIParentManagerBasis.Tools[toolID];
      }
      return null;
    }
    
    /// <summary>
    /// The category button's key is CategoryID.ToString(), the same string UpdateUI collects into
    /// toolRemoveList, which is how the two match up.
    /// </summary>
    public void CategoryAddTools(CategoryToolsData categoryToolData, ApplicationRibbonTabs ribbonTab, string ribbonGroupKey)
    {
      bool isVisible = true;
      try
      {
        isVisible = getStatusBar();
        // The category is registered before its button is built, so an image or toolbar failure
        // below leaves it in m_categories.
        this.m_categories.Add(categoryToolData.CategoryID, categoryToolData);
        StateButtonTool categoryTool = new StateButtonTool(categoryToolData.CategoryID.ToString());
        categoryTool.SharedProps.AppearancesSmall.Appearance.Image = categoryToolData.CategoryAndToolsImageList.Images[categoryToolData.CategoryImageIndex];
        categoryTool.SharedProps.Caption = categoryToolData.CategoryName;
        categoryTool.SharedProps.CustomizerCaption = categoryToolData.CategoryName;
        this.utmMDIParentManagerBasis.Tools.Add(categoryTool);
        this._toolsMenuButton.Tools.AddTool(categoryTool.Key);
        if (this._plugInBar != null)
        {
          this._plugInBar.Tools.AddTool(categoryTool.Key);
        }

        // A category with no tools still gets its button on the menu and plug-in bar.
        if (categoryToolData.CategoryTools == null)
        {
          return;
        }
        bool firstTool = true;
        foreach (ToolsData tdata in categoryToolData.CategoryTools)
        {
          // firstTool is passed by reference, so buildPopupSubToolbar can change it and the next
          // call sees the new value.
          this.buildPopupSubToolbar(ref firstTool, categoryToolData.CategoryAndToolsImageList, tdata, ribbonTab, ribbonGroupKey);
        }
      }
      finally
      {
        setStatusBar(isVisible);
      }
    }



    /// <summary>
    /// Searches every category for the tool's ID on three levels: category tools, their
    /// SubOrHowTools, and the SubOrHowTools of those. The match is updated in place, and list
    /// becomes the sibling list that holds it. A second-level entry that has its own children is
    /// not compared itself; only its children are. Example: if T has child H, and H has children A
    /// and B, updating B gives list = [A, B].
    /// </summary>
    public void CategoryUpdateTool(ToolsData toolsData)
    {
      if (toolsData == null)
      {
        return;
      }
      ToolsDataList list = null;
      foreach (object tdata in m_categories.Values)
      {
        CategoryToolsData cdata = tdata as CategoryToolsData;
        if (cdata != null && cdata.CategoryTools != null)
        {
          foreach (ToolsData cattool in cdata.CategoryTools)
          {
            if (cattool.ToolID.Equals(toolsData.ToolID))
            {
              cattool.UpdateToolsData(toolsData);
              list = cdata.CategoryTools;
              break;
            }

            // A null child list is replaced by an empty one, so tools without children skip this
            // loop.
            foreach (ToolsData cattoolhow in cattool.SubOrHowTools ?? new ToolsDataList())
            {
              if (cattoolhow.SubOrHowTools != null)
              {
                foreach (ToolsData subcattoolhow in cattoolhow.SubOrHowTools)
                {
                  if (subcattoolhow.ToolID.Equals(toolsData.ToolID))
                  {
                    subcattoolhow.UpdateToolsData(toolsData);
                    list = cattoolhow.SubOrHowTools;
                    break;
                  }
                }
                if (list != null)
                {
                  break;
                }
              }
              else
              {
                if (cattoolhow.ToolID.Equals(toolsData.ToolID))
                {
                  cattoolhow.UpdateToolsData(toolsData);
                  list = cattool.SubOrHowTools;
                  break;
                }
              }
            }
            if (list != null)
            {
              break;
            }
          }

          if (list != null)
          {
            break;
          }
        }
      }

      if (list != null)
      {
        // Example: with list [A, B, C] and an updated B that is not hidden, B ends checked and A
        // and C unchecked. If B is hidden by default, A becomes the default instead, C is
        // unchecked and B is left as it was.
        ToolsData defaultTool = (toolsData.IsHiddenByDefault == true) ? list[0] : toolsData;
        foreach (ToolsData checkTool in list)
        {
          if (checkTool != null)
          {
            // Hidden-by-default tools and entries not present on _howBar as state buttons keep their
            // current check state. All others end with exactly the default tool checked.
            if (!checkTool.IsHiddenByDefault)
            {
              StateButtonTool toolOnToolbar = this._howBar.Tools[checkTool.ToolID.ToString()] as StateButtonTool;
              if (toolOnToolbar != null)
              {
                if (checkTool.ToolID.Equals(defaultTool.ToolID))
                {
                  toolOnToolbar.Checked = true;
                }
                else
                {
                  toolOnToolbar.Checked = false;
                }
              }
            }
          }
        }
      } 
    }
  }
}
