/*
 * Routes clicks on toolbar, menu and ribbon tools of the MDI main form to plug-in tool handlers,
 * menu entry handlers, toolbar visibility changes and the UI language choice. Each method first
 * locates the tool's top-level owner, a toolbar, popup menu or ribbon group, by walking up nested
 * menus. It then searches the matching lookup tables (_toolsMap, m_ribbonDescriptorIds,
 * m_MenuAllData, the per-menu plug-in entry collections, m_ToolStateToolCollection) by tool key.
 * Handlers receive the active MDI child cast to IView, which is null when no child is open or it
 * is not an IView. Each method returns a bool to its caller, and the meaning of true and false
 * differs from method to method.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.ViewVisibilityTemplates;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Globalization;
using System.Threading;

namespace Brivelin.ZenlaFen
{
  /// <summary>
  /// The Main Form
  /// </summary>
  public partial class MDIParent : Form, IMDIParent
  {
    /// <summary>
    /// Handles the Menu Item Message 
    /// </summary>
    bool OnMenuItem_MessageEditWizards(ToolBase tool, MouseButtons e)
    {
      // A null tool is never handled here.
      if (tool == null)
        return false;

      // Exactly one of these two owner references ends up set when the tool belongs to the editing
      // toolbar or to a ribbon.
      UltraToolbar fwToolbar = null;
      RibbonGroup rg = null;

      // The `as` cast yields null, with no exception, when there is no active child or it does not
      // implement IView; handlers must accept a null view.
      IView activeMDIContainerType = ActiveMdiChild as IView;
      
      if (tool.OwnerIsToolbar == true)
        fwToolbar = tool.Owner as UltraToolbar;
      else if (tool.OwnerIsMenu == true)
      {
        // Climb from the clicked item to the top-level popup menu: the loop stops once an owner is
        // no longer a menu, so that popup's owner is the toolbar or ribbon group.
        ToolBase menu = tool;

        while (menu != null && menu.Owner != null && menu.OwnerIsMenu == true)
          menu = menu.Owner as ToolBase;

        if (menu != null)
        {
          fwToolbar = menu.Owner as UltraToolbar;
          // A top-level popup that is not on a toolbar may sit in a ribbon group instead.
          if (fwToolbar == null)
            rg = menu.Owner as RibbonGroup;
        }
      }
      else if (tool.OwnerIsRibbonGroup == true)
      {
        // The loop stops as soon as the owner is not a menu, so for a tool sitting directly in a
        // ribbon group the group is read from the tool's own owner.
        ToolBase menu = tool;

        while (menu != null && menu.Owner != null && menu.OwnerIsMenu == true)
          menu = menu.Owner as ToolBase;

        if (menu != null)
          rg = menu.Owner as RibbonGroup;
      }
      else
        return false;

      // Only tools under the toolbar keyed "Modification", or under some ribbon group, go on;
      // tools on any other toolbar are left for other handlers.
      if ((rg == null && fwToolbar == null) || (fwToolbar != null && fwToolbar.Key != "Modification"))
        return false;

      // Opening the category popup itself on the toolbar is consumed with no further action.
      if (rg == null && tool.Key == "ModificationCategories")
        return true;

      // Only direct children of the "ModificationCategories" menu reach here. The picked
      // category's icon and caption are copied onto _modificationCategoriesButton, and that category's tools in _modificationBar are made
      // visible. Tools shown for an earlier category are not hidden here.
      if (tool.OwnerIsMenu == true && ((ToolBase)tool.Owner).Key == "ModificationCategories")
      {
        //Set the values
        _modificationCategoriesButton.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
        // The category button now shows which category was chosen.
        _modificationCategoriesButton.SharedProps.Caption = tool.SharedProps.Caption;

        // The first _toolsMap entry whose key tool has the same key as the picked category
        // supplies its tool set.
        IEnumerable<KeyValuePair<ToolBase, CyCore.PlugIn.ToolsData>> tbsPerCategory = null;
        foreach (var item in _toolsMap)
        {
          if (item.Key.Key == tool.Key)
          {
            tbsPerCategory = item.Value;
            break;
          }
        }

        if (tbsPerCategory != null)
        {
          foreach (var item in tbsPerCategory)
          {
            // Each tool of the category is looked up in _modificationBar by the key of its
            // _toolsMap tool.
            ToolBase tb = _modificationBar.Tools[item.Key.Key];
            if (tb != null)
            {
              tb.InstanceProps.Visible = DefaultableBoolean.True;
            }
          }
        }
        // Reported as handled even when no tool set matched the category.
        return true;
      }

      // This is the state button in _modificationCategoriesButton whose tool set in _toolsMap holds the clicked tool. It is found
      // from the toolbar's checked button, the owning menu key, or the ribbon group.
      ToolBase selectedModificationToolbar = null;

      // On the toolbar, the active category is the first checked state button in the category
      // popup.
      if (fwToolbar != null)
      {
        foreach (ToolBase button in this._modificationCategoriesButton.Tools)
        {
          StateButtonTool stateButton = button as StateButtonTool;
          if (stateButton != null && stateButton.Checked == true)
          {
            selectedModificationToolbar = stateButton;
            break;
          }
        }
      }
      else
      {
        // For a menu, the owner's key minus every "Menu" occurrence must equal a category key; for
        // example "DrawingMenu" matches the category "Drawing".
        ToolBase omb = tool.Owner as ToolBase;
        if (omb != null)
        {
          foreach (ToolBase popupTool in this._modificationCategoriesButton.Tools)
          {
            if (omb.Key.Replace("Menu", "") == popupTool.Key)
            {
              StateButtonTool sbItem = popupTool as StateButtonTool;
              if (sbItem != null)
              {
                selectedModificationToolbar = sbItem;
                break;
              }
            }
          }

        }
        else
        {
          // Only the ribbon group keyed "EditWizards" maps to a category, the one whose key equals
          // the localized "strEditingToolbar" text.
          RibbonGroup rgroup = tool.Owner as RibbonGroup;
          // we need to find the toolbars popup tool based on the context tab
          foreach (ToolBase popupTool in this._modificationCategoriesButton.Tools)
          {
            if (rgroup.Key == "EditWizards" && popupTool.Key == Brivelin.CyCore.ResourceHelper.GetString("strEditingToolbar"))
            {
              StateButtonTool sbItem = popupTool as StateButtonTool;
              if (sbItem != null)
              {
                selectedModificationToolbar = sbItem;
                break;
              }
            }
          }

        }

        // Without a matching category, menu and ribbon clicks are reported as unhandled.
        if (selectedModificationToolbar == null)
          return false;
      }

      // On the toolbar path no checked category means the click is consumed without running
      // anything.
      if (selectedModificationToolbar == null)
        return true;

      // The chosen category's tool set is found by key in _toolsMap, taking the first match.
      IEnumerable<KeyValuePair<ToolBase, CyCore.PlugIn.ToolsData>> tbs = null;
      foreach (var item in _toolsMap)
      {
        if (item.Key.Key == selectedModificationToolbar.Key)
        {
          tbs = item.Value;
          break;
        }
      }

      // A category with no tool set is treated as handled.
      if (tbs == null)
        return true;

      // The category id stays Guid.Empty for every handler call from this method.
      CyCore.PlugIn.ToolsData PITBSelected = null;
      Guid categoryID = Guid.Empty;

      // The clicked tool's data is found by comparing its key with each key tool of the category.
      foreach (var item in tbs)
      {
        if (item.Key.Key == tool.Key)
        {
          PITBSelected = item.Value;
          break;
        }
      }

      if (PITBSelected != null)
      {
        // A left click runs the click handler; a right click runs the plug-in's right-click
        // handler or, without one, the default right-click handling.
        if (e == MouseButtons.Left)
        {
          if (PITBSelected.ToolClickHandler != null)
            this.InvokeToolClickHandler(PITBSelected.ToolClickHandler, activeMDIContainerType, categoryID, null, PITBSelected);
        }
        else if (e == MouseButtons.Right)
        {
          if (PITBSelected.ToolRightClickHandler != null)
            this.InvokeToolClickHandler(PITBSelected.ToolRightClickHandler, activeMDIContainerType, categoryID, null, PITBSelected);
          else
            this.InvokeDefaultRightClickHandler(PITBSelected, null);
        }
        // A ribbon state button is reset to unchecked after its handler runs.
        if (tool.OwnerIsRibbonGroup == true && tool is StateButtonTool)
          ((StateButtonTool)tool).InitializeChecked(false);
      }

      // Reached both after running a handler and when the tool is not in the category, so false
      // here does not mean nothing ran.
      return false;
    }

    /// <summary>
    /// Handles the menu item message of the application
    /// </summary>
    bool OnMenuItem_Message(ToolBase tool)
    {
      // A null tool is never handled.
      if (tool == null)
        return false;
      
      UltraToolbar fwToolbar = null;
      // Tools placed directly on a toolbar are handled only on _plugInMenuBar, where they only
      // count as consumed.
      if (tool.OwnerIsToolbar == true)
      {
        fwToolbar = tool.Owner as UltraToolbar;
        // Every tool placed directly on toolbar _plugInMenuBar counts as handled, and nothing is run for it.
        if (fwToolbar == this._plugInMenuBar)
        {
          return true;
        }
        else return false;
      }
      else if (tool.OwnerIsRibbonGroup == true)
      {
        // Ribbon descriptors are searched in order; in each, a menu entry with a click handler is
        // preferred over a plug-in entry with an event handler, and the first hit wins.
        foreach (var ribbonGroup in m_ribbonDescriptorIds)
        {
          MenuEntry menuEntry = ribbonGroup.FindMenuEntry(tool.Key);
          if (menuEntry != null && menuEntry.ClickHandler != null)
          {
            IView activeMDIContainerType = ActiveMdiChild as IView;
            // The checked flag reports a state button's current Checked value and is false for
            // every other tool kind.
            bool isChecked = false;

            StateButtonTool sbTool = tool as StateButtonTool;
            if (sbTool != null)
              isChecked = sbTool.Checked;

            // The entry's own id is passed so one handler can serve several entries.
            menuEntry.ClickHandler(activeMDIContainerType, menuEntry.EntryID, isChecked);
            return true;
          }
          else
          {
            PlugInMenuEntry pe = ribbonGroup.FindPlugInMenuEntry(tool.Key);
            if (pe != null && pe.EventHandler != null)
            {
              IView activeMDIContainerType = ActiveMdiChild as IView;
              pe.EventHandler(activeMDIContainerType, pe.Key);
              return true;
            }
          }
        }
      }
      else if (tool.OwnerIsMenu == true || tool.OwnerIsRibbonGroup == true)
      {
        // Climb to the top-level popup so its owning toolbar can be checked.
        ToolBase menu = tool;

        while (menu != null && menu.Owner != null && menu.OwnerIsMenu == true)
          menu = menu.Owner as ToolBase;

        if (menu != null)
          fwToolbar = menu.Owner as UltraToolbar;

        // Menus outside _plugInMenuBar are not handled here; an unresolved owner also ends here.
        if (fwToolbar != this._plugInMenuBar)
          return false;

        // The top-level item must be a popup menu, since its key selects the menu group below.
        PopupMenuTool pmToolBar = menu as PopupMenuTool;
        if (pmToolBar == null)
          return false;

        foreach (var cmdict in m_MenuAllData)
        {
          // Menu groups in m_MenuAllData are matched by their menuID text against the key of the top-level
          // popup menu.
          if (cmdict != null && cmdict.menuID.ToString() == pmToolBar.Key)
          {
            // Within a matching group, the entry must also carry a click handler to count as
            // handled.
            MenuEntry item = cmdict.FindTool(tool);
            if (item != null && item.ClickHandler != null)
            {
              IView activeMDIContainerType = ActiveMdiChild as IView;
              bool isChecked = false;

              StateButtonTool sbTool = tool as StateButtonTool;
              if (sbTool != null)
                isChecked = sbTool.Checked;

              item.ClickHandler(activeMDIContainerType, item.EntryID, isChecked);
              return true;
            }
          }
        }
      }

      // Also reached by ribbon tools found in no descriptor.
      return false;
    }

    /// <summary>
    /// Handles the message of the toolbars menu
    /// </summary>
    bool OnToolbarMenu_Message(ToolBase tool)
    {
      // The show-all and hide-all commands change every toolbar except "MainMenubar" and persist
      // each one.
      if (tool.Key == "ShowAllToolbars" || tool.Key == "HideAllToolbars")
      {
        foreach (UltraToolbar tb in this.utmMDIParentManagerBasis.Toolbars)
        {
          if (tb.Key == "MainMenubar")
            continue;

          if (tool.Key == "ShowAllToolbars")
            tb.Visible = true;
          else
            tb.Visible = false;

          // The configuration category from saveToolbarAtRuntime is handed to saveTlbar, so these
          // two calls stay paired per toolbar.
          CyConfigCategory cat = this.saveToolbarAtRuntime(tb, true);
          this.saveTlbar(tb, cat, true);
        }
        return true;
      }
      else if (tool.Key.StartsWith("ToolbarMenu"))
      {
        StateButtonTool sbTool = tool as StateButtonTool;
        if (sbTool == null)
          return false;

        // The toolbar key is the tool key with "ToolbarMenu" removed, so "ToolbarMenuStandard"
        // selects the toolbar "Standard".
        string StrippedToolbarKey = sbTool.Key.Replace("ToolbarMenu", "");

        UltraToolbar tbSelected = null;
        // Exists is checked before indexing so an unknown key ends in an unhandled result.
        if (this.utmMDIParentManagerBasis.Toolbars.Exists(StrippedToolbarKey))
          tbSelected = this.utmMDIParentManagerBasis.Toolbars[StrippedToolbarKey];

        if (tbSelected == null)
          return false;

        // Visibility follows the button's Checked state as it is when this runs.
        tbSelected.Visible = (sbTool.Checked);
        CyConfigCategory cat = this.saveToolbarAtRuntime(tbSelected, true);
        this.saveTlbar(tbSelected, cat, true);
        // The new visibility is persisted the same way as for show-all.
        return true;
      }
      return false;
    }

    /// <summary>
    /// Handles the return of toolbar menu items
    /// </summary>
    bool OnPlugInMenuItem_Message(ToolBase tool)
    {
      // Tools that are null or have an empty key cannot be matched against plug-in entries.
      if (tool == null)
        return false;

      string key = tool.Key;
      if (string.IsNullOrEmpty(key))
        return false;

      PlugInMenuEntry cmiFound = null;

      // A tool without an owning menu can only be a ribbon tool.
      PopupMenuTool owningPopuptool = tool.OwningMenu;
      if (owningPopuptool == null)
      {
        RibbonGroup rg = tool.OwningRibbonGroup;
        if (rg == null)
          return false;

        // Plug-in entries on the tab keyed NOT_SET are looked up in the help entries _helpMenuPlugInEntries.
        if (rg.Tab.Key == ApplicationRibbonTabs.NOT_SET.ToString() && _helpMenuPlugInEntries != null)
        {
          // GetByKey results that are not a PlugInMenuEntry become null through the cast.
          cmiFound = _helpMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
        }
      }

      // search the top level popuptool
      while (owningPopuptool != null && owningPopuptool.OwningMenu != null)
        owningPopuptool = owningPopuptool.OwningMenu;

      // Neither a menu nor a ribbon help entry was found, so there is nothing to run.
      if (owningPopuptool == null && cmiFound == null)
        return false;

      // The plug-in entry source is chosen by the key of the outermost popup menu.
      // Application-menu popups try _fileMenuPlugInEntries, then _viewMenuPlugInEntries, then _settingsMenuPlugInEntries.
      if (cmiFound == null)
      {
        // An output-menu click is looked up only in the output-menu entries; a missing collection
        // means unhandled.
        if (owningPopuptool.Key == "OutputMenu")
        {
          if (_outputMenuPlugInEntries == null)
            return false;

          cmiFound = _outputMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
        }
        else if (owningPopuptool.Key == "HelpMenu" || owningPopuptool.Key == "PlugInHelp")
        {
          if (_helpMenuPlugInEntries == null)
            return false;

          // The help popup and the plug-in help popup share the help entries.
          cmiFound = _helpMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
        }
        else if (owningPopuptool.Key == "FileMenu")
        {
          if (_fileMenuPlugInEntries == null)
            return false;

          cmiFound = _fileMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
        }
        else if (owningPopuptool.Key == "ViewMenu")
        {
          if (_viewMenuPlugInEntries == null)
            return false;

          cmiFound = _viewMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
        }
        else if (owningPopuptool.Key == "Settings" && owningPopuptool.OwnerIsApplicationMenuArea == false)
        {
          if (_settingsMenuPlugInEntries == null)
            return false;

          cmiFound = _settingsMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
        }
        else if (owningPopuptool.OwnerIsApplicationMenuArea == true)
        {
          if (_fileMenuPlugInEntries != null)
            cmiFound = _fileMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;

          if (cmiFound == null)
          {
            if (_viewMenuPlugInEntries != null)
              cmiFound = _viewMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
          }

          if (cmiFound == null)
          {
            if (_settingsMenuPlugInEntries != null)
              cmiFound = _settingsMenuPlugInEntries.GetByKey(key) as PlugInMenuEntry;
          }

          // Popups that match none of these keys and are not in the application menu area leave
          // cmiFound null and end in false below.
          if (cmiFound == null)
            return false;
        }
      }

      if (cmiFound != null && cmiFound.EventHandler != null)
      {
        // An exception from a plug-in handler is caught so it cannot escape the click event; the
        // click still counts as handled.
        try
        {
          cmiFound.EventHandler((ActiveMdiChild as IView), cmiFound.Key);
        }
        catch (Exception ex)
        {
          // The plug-in name falls back to the localized "unknown" text when the entry has no
          // plug-in or name.
          string plugInName = ResourceHelper.GetString("strUnknown");

          if (cmiFound.PlugIn != null && cmiFound.PlugIn.Name != null)
            plugInName = cmiFound.PlugIn.Name;

          string title = ResourceHelper.GetString("strPlugInExceptionTitle");
          // The resource string receives the plug-in name, the exception message and the stack
          // trace as format arguments 0, 1 and 2.
          string message = string.Format(ResourceHelper.GetString("strPlugInExceptionMsg"),
             plugInName,
             ex.Message,
             ex.StackTrace);
          MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);

          // The same text shown to the user is written to the log as an error.
          Logging.Log(this, message, LoggingType.Error);
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Handles the Message of the Language StateButton Toolbar
    /// </summary>
    bool OnLanguageTool_Message(StateButtonTool tool)
    {
      if (tool != null)
      {
        // Only items of the "Language" popup are language choices; any other state button is
        // unhandled.
        PopupMenuTool PmLanguage = utmMDIParentManagerBasis.Tools["Language"] as PopupMenuTool;
        if (PmLanguage != null && PmLanguage.Tools.Exists(tool.Key))
        {
          // The tool key must be a culture name; an unknown name makes the CultureInfo constructor
          // throw.
          System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(tool.Key);
          // The culture's normalized name is stored under the registry value "Language".
          RegistryAccess.SetStringRegistryValue("Language", ci.Name);

          // The popup's Tag holds the key of the language currently checked, used to uncheck it.
          StateButtonTool prevelantItem = PmLanguage.Tools[PmLanguage.Tag.ToString()] as StateButtonTool;
          if (prevelantItem != null)
            prevelantItem.Checked = false;
          tool.Checked = true;

          // Tag is updated so the next choice can find this item.
          PmLanguage.Tag = tool.Key;

          // The restart notice is shown only when a previous item existed and a different language
          // was picked.
          if (prevelantItem != null && tool.Key != prevelantItem.Key)
            MessageBox.Show(ResourceHelper.GetString("strRestartNeeded"), Brivelin.CyUtil.VersionResources.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);

          // Only the calling thread's UI culture changes; later resource lookups on this thread
          // use it.
          System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(tool.Key);

          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Handels the PlugIn Toolbars visiblity return
    /// </summary>
    bool OnToolbarVisibilityChange(ToolBase tool)
    {
      Guid toolGuid;
      // Only tools keyed by a GUID are view visibility items; any other key is unhandled.
      if (!Guid.TryParse(tool.Key, out toolGuid))
        return false;
      
      // Tools not active in the visibility template settings are left to other handlers.
      if (ViewVisibilityTemplateSettings.IsActiveTool(toolGuid))
      {
        ViewVisibilityTemplateSettings.OnVisibilityItemClicked(tool);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Runs a menu bar plug-in tool from m_ToolStateToolCollection with an empty category id. The click is reported as
    /// handled even when no handler exists for that mouse button.
    /// </summary>
    bool OnMenuBar_MessageClickTool(ToolBase tool, MouseButtons e)
    {
      if (tool == null)
        return false;
      CyCore.PlugIn.ToolsData selected = null;
      // The first collection entry whose key equals the tool key is taken.
      foreach (var item in m_ToolStateToolCollection)
      {
        if (item.Key != null && item.Key == tool.Key)
        {
          selected = item.Value;
          break;
        }
      }

      if (selected != null)
      {
        // The tool key must also equal the text form of the entry's tool id.
        if (tool.Key == selected.ToolID.ToString())
        {
          IView activeMDIContainerType = ActiveMdiChild as IView;
          if (e == MouseButtons.Left && selected.ToolClickHandler != null)
          {
            selected.ToolClickHandler(activeMDIContainerType, Guid.Empty);
          }
          else if (e == MouseButtons.Right && selected.ToolRightClickHandler != null)
          {
            selected.ToolRightClickHandler(activeMDIContainerType, Guid.Empty);
          }
          // Returns true even when the pressed button has no handler, so the click is never passed
          // on.
          return true;
        }
      }
      return false;
    }
  }
}
