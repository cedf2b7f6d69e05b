/*
 * Builds the MDI parent's toolbar and ribbon tools from plug-in tool descriptions and menu
 * entries, toggles their enabled and visible state, and saves and restores toolbar layout,
 * tabbed-MDI state, ribbon mode and the recent-files list through the user configuration. Plug-in
 * tools go through buildPopupSubToolbar, which registers each tool with the toolbars manager,
 * places an instance on the what or how bar and mirrors it into a ribbon group or popup, recursing
 * through the second createTool overload for nested sub-tools. Menu entries go through the first
 * createTool, which records each tool with its entry in a map. Layout is stored as numbered
 * Toolbar:N and MRUFile:N subcategories under MDIParentPath: filltheMenuBarsFromSavedLayout reads
 * what saveToolbarsAndToolbarManagerState writes, and saveToolbarAtRuntime finds a toolbar's N
 * from its position in the manager's collection.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.IO;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace Brivelin.ZenlaFen
{
	public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
	{
		#region Private Methods

		/// <summary>
		/// Registers one top-level plug-in tool with the manager, puts a hidden instance of it on
		/// _whatBar and mirrors it into the ribbon. needFirstInGroup is passed by reference so that
		/// only the first tool built in a run gets a group separator. The flag is cleared here once
		/// it is used, so the caller's next tool is left alone.
		/// </summary>
		private void buildPopupSubToolbar(ref bool needFirstInGroup, System.Windows.Forms.ImageList imageList16, Brivelin.CyCore.PlugIn.ToolsData tool, Brivelin.CyCore.ApplicationRibbonTabs ribbonTabToUse, string groupToSearchFirst)
		{
			ToolBase toolbase;
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			if (tool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.StateButton)
			{
				toolbase = new StateButtonTool(tool.ToolID.ToString());
			}
			else if (tool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.Button)
			{
				toolbase = new ButtonTool(tool.ToolID.ToString());
			}
			else if (tool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu)
			{
				toolbase = new PopupMenuTool(tool.ToolID.ToString());				
				((PopupToolBase)toolbase).DropDownArrowStyle = DropDownArrowStyle.SegmentedStateButton;
			}
			else
			{
				// Tool types other than StateButton, Button and PopupMenu are not built, and
				// needFirstInGroup stays set for the next tool.
				return;
			}
			// ToolImageIndex must be a valid index into imageList16, or the indexer throws.
			appearance.Image = imageList16.Images[tool.ToolImageIndex];
			toolbase.SharedProps.AppearancesSmall.Appearance = appearance;
			toolbase.SharedProps.Caption = tool.ToolName;
			toolbase.SharedProps.CustomizerCaption = tool.ToolName;
			this.utmMDIParentManagerBasis.Tools.Add(toolbase);
			this._whatBar.Tools.AddTool(toolbase.Key);
			// AddTool only places an instance by key, so the instance is looked up again to set
			// per-toolbar InstanceProps, which, unlike SharedProps, do not affect other placements
			// of the same tool.
			ToolBase whatBarTool = this._whatBar.Tools[toolbase.Key];
			whatBarTool.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
			whatBarTool.InstanceProps.IsFirstInGroup = tool.FirstInGroup;
			// The ref flag overrides tool.FirstInGroup, so the first built tool always starts a
			// group.
			if (needFirstInGroup)
			{
				whatBarTool.InstanceProps.IsFirstInGroup = true;
				needFirstInGroup = false;
			}
			RibbonTab ribbonTab = this.getRibbonTabFromApplicationRibbonTab(ribbonTabToUse);
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup;
			ToolBase subRibbonPopup = null;
			ToolBase ribbonPopup = null;
			if (!tool.IgnoreRibbonOnAddingTool)
			{
				// The tab must already contain groupToSearchFirst. When the tool names its own
				// RibbonGroup, that group is used instead of the searched one.
				if (ribbonTab != null && ribbonTab.Groups.Exists(groupToSearchFirst))
				{
					if (tool.RibbonGroup != null)
					{
						ribbonGroup = ribbonTab.Groups[tool.RibbonGroup.ToString()];
					}
					else
					{
						ribbonGroup = ribbonTab.Groups[groupToSearchFirst];
					}
					if (tool.RibbonToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu)
					{
						// The tab key is prefixed so the ribbon copy does not clash with the
						// what-bar tool of the same ID. For example, tab key "Home" and tool key
						// "42" give "Home42".
						ribbonPopup = new PopupMenuTool(string.Concat(ribbonTab.Key, toolbase.Key));
						ribbonPopup.SharedProps.AppearancesSmall.Appearance = appearance;
						ribbonPopup.SharedProps.Caption = tool.ToolName;
						ribbonPopup.SharedProps.CustomizerCaption = tool.ToolName;
						this.utmMDIParentManagerBasis.Tools.Add(ribbonPopup);
						ribbonGroup.Tools.Add(ribbonPopup);
					}
					else if (tool.RibbonGroup != null)
					{
						// From here on, groupToSearchFirst names the tool's own group. That group
						// is used for the sub-tools and for RibbonTabAddExistingTool below.
						groupToSearchFirst = tool.RibbonGroup.ToString();
					}
				}
				// A popup tool's sub-tools become items of its what-bar popup. Each one is also
				// mirrored into the ribbon popup, or into the ribbon group when there is no ribbon
				// popup.
				if (tool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu && tool.SubOrHowTools != null)
				{
					foreach (Brivelin.CyCore.PlugIn.ToolsData subOrHowTool in tool.SubOrHowTools)
					{
						Infragistics.Win.Appearance subToolAppearance = new Infragistics.Win.Appearance();
						// A sub-tool with its own children gets a nested ribbon popup, which is
						// added to ribbonPopup when that was created above, i.e. the tab has the group
						// and the tool's ribbon type is PopupMenu.
						if (ribbonPopup != null && subOrHowTool.SubOrHowTools != null && subOrHowTool.SubOrHowTools.Count > 0)
						{
							// subRibbonPopup is declared outside the loop and is only reassigned
							// here. A later sub-tool without children still sees the value from an
							// earlier iteration.
							subRibbonPopup = new PopupMenuTool(string.Concat(ribbonTab.Key, subOrHowTool.ToolID.ToString()));
							subToolAppearance.Image = imageList16.Images[subOrHowTool.ToolImageIndex];
							subRibbonPopup.SharedProps.AppearancesSmall.Appearance = subToolAppearance;
							subRibbonPopup.SharedProps.Caption = subOrHowTool.ToolName;
							subRibbonPopup.SharedProps.CustomizerCaption = subOrHowTool.ToolName;
							subRibbonPopup.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
							this.utmMDIParentManagerBasis.Tools.Add(subRibbonPopup);
							((PopupMenuTool)ribbonPopup).Tools.Add(subRibbonPopup);
						}
						ToolBase subTool;
						// Sub-tool IDs already registered with the manager are reused, so one tool
						// can appear in several popups and is created only once.
						if (!this.utmMDIParentManagerBasis.Tools.Exists(subOrHowTool.ToolID.ToString()))
						{
							if (subOrHowTool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.StateButton)
							{
								subTool = new StateButtonTool(subOrHowTool.ToolID.ToString());
							}
							else if (subOrHowTool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.Button)
							{
								subTool = new ButtonTool(subOrHowTool.ToolID.ToString());
							}
							else
							{
								if (subOrHowTool.ToolType != Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu)
								{
									// A sub-tool of an unsupported type is skipped entirely and
									// never added to the popup.
									continue;
								}
								subTool = new PopupMenuTool(subOrHowTool.ToolID.ToString());
							}
							subToolAppearance.Image = imageList16.Images[subOrHowTool.ToolImageIndex];
							subTool.SharedProps.AppearancesSmall.Appearance = subToolAppearance;
							subTool.SharedProps.Caption = subOrHowTool.ToolName;
							subTool.SharedProps.CustomizerCaption = subOrHowTool.ToolName;
							// Only a newly created sub-tool can be pre-checked, and only when it
							// is the first entry of SubOrHowTools and a state button. A reused
							// tool keeps its current state.
							if (subOrHowTool == tool.SubOrHowTools[0] && subTool is StateButtonTool)
							{
								((StateButtonTool)subTool).Checked = true;
							}
							this.utmMDIParentManagerBasis.Tools.Add(subTool);
						}
						else
						{
							subTool = this.utmMDIParentManagerBasis.Tools[subOrHowTool.ToolID.ToString()];
						}
						((PopupMenuTool)toolbase).Tools.AddTool(subTool.Key);
						((PopupMenuTool)toolbase).Tools[subTool.Key].InstanceProps.IsFirstInGroup = subOrHowTool.FirstInGroup;
						// Sub-tools that have their own SubOrHowTools recurse into the overload
						// below with the nested ribbon popup as their parent. Leaf sub-tools are
						// placed on the ribbon directly.
						if (subOrHowTool.SubOrHowTools != null)
						{
							this.buildPopupSubToolbar(imageList16, subOrHowTool, subRibbonPopup, ribbonTabToUse, groupToSearchFirst);
						}
						else
						{
							this.addExistingToolToRibbonTab(subTool.Key, ribbonTabToUse.ToString(), groupToSearchFirst, ribbonPopup as PopupMenuTool);
						}
					}
				}
				else if (tool.SubOrHowTools != null && tool.SubOrHowTools.Count > 0)
				{
					// Any other tool that has children builds only those children. The tool itself
					// is not added to the ribbon.
					this.buildPopupSubToolbar(imageList16, tool, ribbonPopup, ribbonTabToUse, groupToSearchFirst);
				}
				else if (ribbonTabToUse != Brivelin.CyCore.ApplicationRibbonTabs.none)
				{
					// A plain tool with no children goes straight into the ribbon group, unless no
					// ribbon tab is selected.
					this.RibbonTabAddExistingTool(toolbase.Key, ribbonTabToUse.ToString(), groupToSearchFirst);
				}
			}
		}

		/// <summary>
		/// Enables or disables tools across every stored menu. Popup menus are skipped so that
		/// submenus stay reachable. An entry with a null MenuEntry is treated like a
		/// document-related one and is switched too.
		/// </summary>
		private void changeStateOfToolsRelatedToTheDocument(bool enabled)
		{
			foreach (MenuData menuTool in this.m_MenuAllData)
			{
				if (menuTool == null)
				{
					continue;
				}
				foreach (KeyValuePair<ToolBase, MenuEntry> keyValuePair in menuTool.toolMenuEntryMap)
				{
					ToolBase key = keyValuePair.Key;
					MenuEntry value = keyValuePair.Value;
					if (key == null || key is PopupMenuTool)
					{
						continue;
					}
					if (value == null || value.DocumentRelated)
					{
						key.SharedProps.Enabled = enabled;
					}
				}
			}
		}

		/// <summary>
		/// Recursively builds a toolbar tool for a menu entry and registers it with the manager.
		/// Each created tool is paired with its entry in myToolMenuEntryMap. For a Menu entry, the
		/// children's pairs are added before the parent's pair.
		/// </summary>
		private ToolBase createTool(MenuEntry me, System.Windows.Forms.ImageList imgLstFonds16, MDIParent.ToolMenuEntryMap myToolMenuEntryMap)
		{
			if (me == null)
			{
				return null;
			}
			ToolBase newTool = null;
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			// Whether a document is open is read once, at creation. Document-related tools
			// therefore start disabled when no document is open.
			bool documentOpen = Brivelin.CyCore.Application.DocList.Count > 0;
			if (me.MenuEntryType == MenuEntry.EntryType.Button)
			{
				ButtonTool buttonTool = new ButtonTool(me.EntryID.ToString());
				if (me.DocumentRelated)
				{
					buttonTool.SharedProps.Enabled = documentOpen;
				}
				newTool = buttonTool;
				this.utmMDIParentManagerBasis.Tools.Add(newTool);
				KeyValuePair<ToolBase, MenuEntry> keyValuePair = new KeyValuePair<ToolBase, MenuEntry>(newTool, me);
				myToolMenuEntryMap.Add(keyValuePair);
			}
			else if (me.MenuEntryType == MenuEntry.EntryType.StateButton)
			{
				StateButtonTool stateButtonTool = new StateButtonTool(me.EntryID.ToString());
				if (me.DocumentRelated)
				{
					stateButtonTool.SharedProps.Enabled = documentOpen;
				}
				// A state button without an image shows a checkmark in menus, because there is no
				// image to render its checked state.
				if (me.ImageIndex < 0)
				{
					stateButtonTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
				}
				else
				{
					stateButtonTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;
				}
				if (me.InitiallyChecked)
				{
					stateButtonTool.Checked = true;
				}
				newTool = stateButtonTool;
				this.utmMDIParentManagerBasis.Tools.Add(newTool);
				KeyValuePair<ToolBase, MenuEntry> keyValuePair = new KeyValuePair<ToolBase, MenuEntry>(newTool, me);
				myToolMenuEntryMap.Add(keyValuePair);
			}
			else if (me.MenuEntryType == MenuEntry.EntryType.Menu)
			{
				PopupMenuTool popupMenuTool = new PopupMenuTool(me.EntryID.ToString());
				popupMenuTool.DropDownArrowStyle = DropDownArrowStyle.Standard;
				newTool = popupMenuTool;
				this.utmMDIParentManagerBasis.Tools.Add(newTool);
				foreach (MenuEntry subMenuEntry in me.SubMenuEntries)
				{
					// Submenu entries recurse. Null entries and entries of unsupported types
					// return null and are left out of the popup.
					ToolBase subTool = this.createTool(subMenuEntry, imgLstFonds16, myToolMenuEntryMap);
					if (subTool == null)
					{
						continue;
					}
					popupMenuTool.Tools.AddTool(subTool.Key);
				}
				KeyValuePair<ToolBase, MenuEntry> keyValuePair = new KeyValuePair<ToolBase, MenuEntry>(newTool, me);
				myToolMenuEntryMap.Add(keyValuePair);
			}
			else
			{
				// An unsupported entry type is neither registered nor mapped.
				return null;
			}
			if (newTool != null)
			{
				// A negative ImageIndex means no image, so the tool shows text only. The empty
				// appearance is still assigned in that case.
				if (me.ImageIndex >= 0)
				{
					appearance.Image = imgLstFonds16.Images[me.ImageIndex];
					newTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
				}
				else
				{
					newTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
				}
				newTool.SharedProps.AppearancesSmall.Appearance = appearance;
				newTool.SharedProps.Caption = me.Text;
				newTool.SharedProps.CustomizerCaption = me.Text;
			}
			return newTool;
		}

		/// <summary>
		/// Builds every sub-tool of tool under menuPopup. The first sub-tool not hidden by default
		/// is flagged so it starts checked. For example, hidden flags [true, false, false] give
		/// firstShownIndex 1. If every sub-tool is hidden, index 0 is flagged. SubOrHowTools must
		/// not be null.
		/// </summary>
		private void buildPopupSubToolbar(System.Windows.Forms.ImageList imageList16, Brivelin.CyCore.PlugIn.ToolsData tool, ToolBase menuPopup, Brivelin.CyCore.ApplicationRibbonTabs ribbonTabToUse, string groupToSearchFirst)
		{
			int firstShownIndex = 0;
			int subToolCount = tool.SubOrHowTools.Count;
			for (int i = 0; i < subToolCount; i++)
			{
				if (!tool.SubOrHowTools[i].IsHiddenByDefault)
				{
					firstShownIndex = i;
					break;
				}
			}
			for (int i = 0; i < subToolCount; i++)
			{
				this.createTool(imageList16, tool.SubOrHowTools[i], i == firstShownIndex, menuPopup, ribbonTabToUse, groupToSearchFirst);
			}
		}

		/// <summary>
		/// Builds one how-bar tool. needFirstInGroup here only pre-checks a state button and does
		/// not set a group separator; FirstInGroup sets that on the _howBar instance.
		/// </summary>
		private void createTool(System.Windows.Forms.ImageList imgLstFonds16, Brivelin.CyCore.PlugIn.ToolsData tool, bool needFirstInGroup, ToolBase menuPopup, Brivelin.CyCore.ApplicationRibbonTabs ribbonTabToUse, string groupToSearchFirst)
		{
			ToolBase toolBase;
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			if (tool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.StateButton)
			{
				toolBase = new StateButtonTool(tool.ToolID.ToString());
			}
			else if (tool.ToolType == Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.Button)
			{
				toolBase = new ButtonTool(tool.ToolID.ToString());
			}
			else if (tool.ToolType != Brivelin.CyCore.PlugIn.ToolsData.TypeOfTool.PopupMenu)
			{
				return;
			}
			else
			{
				toolBase = new PopupMenuTool(tool.ToolID.ToString());
			}
			appearance.Image = imgLstFonds16.Images[tool.ToolImageIndex];
			toolBase.SharedProps.AppearancesSmall.Appearance = appearance;
			toolBase.SharedProps.Caption = tool.ToolName;
			toolBase.SharedProps.CustomizerCaption = tool.ToolName;
			// The tool starts hidden. EnableOrDisableTool makes it visible later.
			toolBase.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
			if (needFirstInGroup && toolBase is StateButtonTool)
			{
				((StateButtonTool)toolBase).Checked = true;
			}
			try
			{
				// When the key is already registered, this new object is not added, and only its
				// key is used below. Its caption and checked state are then not applied.
				if (!this.utmMDIParentManagerBasis.Tools.Exists(toolBase.Key))
				{
					this.utmMDIParentManagerBasis.Tools.Add(toolBase);
					ToolBase howBarTool = this._howBar.Tools.AddTool(toolBase.Key);
					if (howBarTool != null && tool.FirstInGroup)
					{
						howBarTool.InstanceProps.IsFirstInGroup = true;
					}
				}
				// A popup parent takes the tool as a menu item. Without one, the tool goes into
				// the ribbon group, but only when both a tab and a group name are given.
				PopupMenuTool popupMenuTool = menuPopup as PopupMenuTool;
				if (popupMenuTool != null)
				{
					popupMenuTool.Tools.AddTool(toolBase.Key);
				}
				else if (ribbonTabToUse != Brivelin.CyCore.ApplicationRibbonTabs.none && !string.IsNullOrEmpty(groupToSearchFirst))
				{
					this.RibbonTabAddExistingTool(toolBase.Key, ribbonTabToUse.ToString(), groupToSearchFirst);
				}
				// A sub tool's own how-tools (the third level) get their tools too.
				if (tool.SubOrHowTools != null && tool.SubOrHowTools.Count > 0)
				{
					// The registered tool for this key becomes the parent of the grandchildren, so
					// they land in its popup if it is a PopupMenuTool. Otherwise they fall back to
					// the ribbon.
					this.buildPopupSubToolbar(imgLstFonds16, tool, this.utmMDIParentManagerBasis.Tools[toolBase.Key], ribbonTabToUse, groupToSearchFirst);
				}
			}
			catch (Exception exception)
			{
				// Errors are shown rather than rethrown, so the caller's loop goes on with the
				// remaining sibling tools.
				MessageBox.Show(exception.Message);
			}
		}
		
		/// <summary>
		/// Hides every tool that EnableOrDisableTool made visible, then forgets them, so m_shownHowTools only
		/// ever lists currently shown tools.
		/// </summary>
		private void CELSIUSToolsThatAreVisibleBasedOnTheUserLevel()
		{
			if (this.m_shownHowTools != null)
			{
				for (int i = 0; i < this.m_shownHowTools.Count; i++)
				{
					// Entries that are not ToolBase are skipped. The whole list is still cleared
					// afterwards.
					ToolBase item = this.m_shownHowTools[i] as ToolBase;
					if (item == null)
					{
						continue;
					}
					item.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
				}
				this.m_shownHowTools.Clear();
			}
		}

		private void CELSIUSThenDocumentHandlerToolsAreVisibleNotice()
		{
			// The loop starts at 1, so the first tool on _modificationBar keeps its visibility and
			// every later tool is hidden.
			for (int i = 1; i < this._modificationBar.Tools.Count; i++)
			{
				this._modificationBar.Tools[i].InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
			}
		}

		/// <summary>
		/// Calls BeginUpdate on the toolbars manager if it is not already updating and disables the ToolClick event.
		/// <remarks>This method is typically called from within the ToolClick event handler when the
		/// program is also changing the state/value of the tool.</remarks>
		/// </summary>
		/// <returns><b>true</b> if BeginUpdate was just called; <b>false</b> if BeginUpdate has already been called.</returns>
		private bool BeginUpdateAndDisableToolClickEvent()
		{
			bool isToolClickHandlerRecursing = false;
			if (!this.utmMDIParentManagerBasis.IsUpdating)
			{
				this.utmMDIParentManagerBasis.BeginUpdate();
				isToolClickHandlerRecursing = true;
			}
			// ToolClick is disabled even when an update was already in progress, while EndUpdate
			// is left to whichever call started the update.
			this.utmMDIParentManagerBasis.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
			return isToolClickHandlerRecursing;
		}

		/// <summary>
		/// Calls EndUpdate on the component only if it was the method that was responsible for previously calling BeginUpdate.
		/// <remarks>This method is typically called from within the ToolClick event handler when the
		/// program is also changing the state/value of the tool.</remarks>
		/// </summary>
		/// <param name="isToolClickHandlerRecursing">Set to the boolean value returned from the call to BeginUpdateAndDisableToolClickEvent().</param>
		private void EndUpdateAndReenableToolClickEvent(bool isToolClickHandlerRecursing)
		{
			this.utmMDIParentManagerBasis.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
			if (isToolClickHandlerRecursing && this.utmMDIParentManagerBasis.IsUpdating)
			{
				this.utmMDIParentManagerBasis.EndUpdate();
			}
		}

		private void EnableOrDisableTool(ToolBase tool, bool enable)
		{
			if (tool == null)
			{
				return;
			}
			// Enabled tools are also shown and tracked in m_shownHowTools so
			// CELSIUSToolsThatAreVisibleBasedOnTheUserLevel can hide them again later.
			tool.SharedProps.Enabled = enable;
			if (enable)
			{
				tool.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.True;
				// The same tool's InstanceProps and SharedProps both change. Disabling a tool also
				// hides it and stops its tracking.
				this.m_shownHowTools.Add(tool);
				return;
			}
			tool.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
			this.m_shownHowTools.Remove(tool);
		}

		private void filltheMenuBarsFromSavedLayout()
		{
			// The false argument looks up the category without creating it, so a null result means
			// no layout has been saved yet. Elsewhere in this file the same argument is passed as
			// forceCreation.
			Brivelin.CyUtil.Configuration.CyConfigCategory categories = GlobalConfig.Categories[this.MDIParentPath, false];
			if (categories == null)
			{
				this.setTabbedMdiManagerState(GlobalConfig.DefaultTabbedMdiManagerState);
				this.m_ribbonMode = GlobalConfig.DefaultRibbonState;
				// On a first start in ribbon mode, the current toolbar layout is written and
				// persisted straight away.
				if (this.m_ribbonMode)
				{
					this.saveToolbarsConfig(GlobalConfig.Categories[this.MDIParentPath, true]);
					GlobalConfig.UserConfig.PersistChanges();
				}
				return;
			}
			// Without the MRUFiles list tool, the method returns early. The saved toolbars, tabbed
			// state and ribbon mode are then not restored either.
			Infragistics.Win.UltraWinToolbars.ListTool item = this.utmMDIParentManagerBasis.Tools["MRUFiles"] as Infragistics.Win.UltraWinToolbars.ListTool;
			if (item == null || item.ListToolItems == null)
			{
				return;
			}
			item.ListToolItems.Clear();
			// Reads MRUFile:0, MRUFile:1 and so on, up to MaxItemsToDisplay, and stops at the
			// first gap. Entries with an empty key or text, a file that no longer exists, or a
			// duplicate key are dropped. For example, with a limit of 4 and saved entries 0 to 2
			// where file 1 is gone, files 0 and 2 are listed and the loop stops at index 3.
			for (int i = 0; i < item.MaxItemsToDisplay; i++)
			{
				Brivelin.CyUtil.Configuration.CyConfigCategory cyConfigCategory = categories.Categories[string.Concat("MRUFile:", i), false];
				if (cyConfigCategory == null)
				{
					break;
				}
				string value = cyConfigCategory.GetValue<string>("Key", string.Empty);
				string str = cyConfigCategory.GetValue<string>("Text", string.Empty);
				if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(str) && File.Exists(value) && !item.ListToolItems.Exists(value))
				{
					item.ListToolItems.Add(value, str);
				}
			}
			this.doTheMenusFromAConfig(categories);
			this.setTabbedMdiManagerState(categories.GetValue<bool>("TabbedMdiManager", GlobalConfig.DefaultTabbedMdiManagerState));
			IOManager.LoadMRUPaths(categories);
			IOManager.LoadFavPaths(categories);
			this.m_ribbonMode = categories.GetValue<bool>("Ribbon", GlobalConfig.DefaultRibbonState);
			((StateButtonTool)this.utmMDIParentManagerBasis.Tools["UIRibbon"]).Checked = this.m_ribbonMode;
			((StateButtonTool)this.utmMDIParentManagerBasis.Tools["UIToolBars"]).Checked = !this.m_ribbonMode;
		}

		/// <summary>
		/// Applies the saved Toolbar:0, Toolbar:1 and so on to the manager's toolbars by key. It
		/// stops at the first missing index or after 100.
		/// </summary>
		private void doTheMenusFromAConfig(Brivelin.CyUtil.Configuration.CyConfigCategory configCatUI)
		{
			if (configCatUI == null)
			{
				return;
			}
			int toolbarIndex = 0;
			do
			{
				Brivelin.CyUtil.Configuration.CyConfigCategory cyConfigCategory = configCatUI.Categories[string.Concat("Toolbar:", toolbarIndex), false];
				if (cyConfigCategory == null)
				{
					break;
				}
				try
				{
					string value = cyConfigCategory.GetValue<string>("Key", string.Empty);
					UltraToolbar item = null;
					// A saved key that no longer matches a toolbar leaves item null, and that
					// entry is then ignored.
					if (this.utmMDIParentManagerBasis.Toolbars.Exists(value))
					{
						item = this.utmMDIParentManagerBasis.Toolbars[value];
					}
					this.getToolbarConfigInternal(item, cyConfigCategory, false);
				}
				catch (Exception exception)
				{
					// A failure on one toolbar is logged, and the loop moves on to the next index.
					Logging.Log(this, exception);
				}
				toolbarIndex++;
			}
			while (toolbarIndex < 100);
		}

		private void getToolbarConfigInternal(Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar, Brivelin.CyUtil.Configuration.CyConfigCategory cc, bool forceUse)
		{
			// Nothing is applied in ribbon mode. Missing values fall back to empty points and
			// sizes, zero positions and visible.
			if (this.m_ribbonMode || ultraToolbar == null)
			{
				return;
			}
			try
			{
				ultraToolbar.FloatingLocation = cc.GetValue<Point>("FloatingLocation", Point.Empty);
				ultraToolbar.FloatingSize = cc.GetValue<Size>("FloatingSize", Size.Empty);
				ultraToolbar.DockedPosition = (Infragistics.Win.UltraWinToolbars.DockedPosition)cc.GetValue<int>("DockedPosition", 0);
				ultraToolbar.DockedRow = cc.GetValue<int>("DockedRow", 0);
				ultraToolbar.DockedColumn = cc.GetValue<int>("DockedColumn", 0);
				// forceUse makes the toolbar visible regardless of the saved Visible value.
				ultraToolbar.Visible = forceUse || cc.GetValue<bool>("Visible", true);
			}
			catch (Exception exception)
			{
				Logging.Log(null, exception);
			}
		}

		private void saveToolbarsConfig(Brivelin.CyUtil.Configuration.CyConfigCategory configCatUI)
		{
			// index is advanced in finally, so Toolbar:N stays equal to each toolbar's position in
			// the collection even when saving one fails. saveToolbarAtRuntime relies on that same
			// numbering.
			int index = 0;
			foreach (UltraToolbar toolbar in this.utmMDIParentManagerBasis.Toolbars)
			{
				try
				{
					Brivelin.CyUtil.Configuration.CyConfigCategory toolbarCategory = configCatUI.Categories[string.Concat("Toolbar:", index), true];
					if (toolbarCategory != null)
					{
						this.saveTlbar(toolbar, toolbarCategory, true);
					}
				}
				catch (Exception exception)
				{
					Logging.Log(this, exception);
				}
				finally
				{
					index++;
				}
			}
		}

		/// <summary>
		/// Writes the values getToolbarConfigInternal reads, plus the Key that
		/// doTheMenusFromAConfig matches on. With saveVisibleState false, any previously stored
		/// Visible value is left as it was.
		/// </summary>
		private void saveTlbar(Infragistics.Win.UltraWinToolbars.UltraToolbar tb, Brivelin.CyUtil.Configuration.CyConfigCategory cc, bool saveVisibleState)
		{
			if (tb == null || cc == null)
			{
				return;
			}
			try
			{
				cc.SetValue("Key", tb.Key);
				cc.SetValue("DockedPosition", (int)tb.DockedPosition);
				cc.SetValue("DockedColumn", tb.DockedColumn);
				cc.SetValue("DockedRow", tb.DockedRow);
				cc.SetValue("FloatingLocation", tb.FloatingLocation);
				cc.SetValue("FloatingSize", tb.FloatingSize);
				if (saveVisibleState)
				{
					cc.SetValue("Visible", tb.Visible);
				}
			}
			catch (Exception exception)
			{
				Logging.Log(this, exception);
			}
		}

		/// <summary>
		/// Returns, without writing anything, the Toolbar:N category for tb, where N is tb's
		/// position in the Toolbars collection. For example, if tb is the second of three toolbars,
		/// N is 1. If tb is not found, N equals the toolbar count. With forceCreation false, the
		/// result is null when the category does not exist.
		/// </summary>
		private Brivelin.CyUtil.Configuration.CyConfigCategory saveToolbarAtRuntime(Infragistics.Win.UltraWinToolbars.UltraToolbar tb, bool forceCreation)
		{
			int count = 0;
			ToolbarsCollection.ToolbarEnumerator enumerator = this.utmMDIParentManagerBasis.Toolbars.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					if (enumerator.Current == tb)
					{
						break;
					}
					count++;
				}
			}
			finally
			{
				// The enumerator is disposed by hand when it implements IDisposable, as a foreach
				// would do.
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			Brivelin.CyUtil.Configuration.CyConfigCategory categories;
			try
			{
				Brivelin.CyUtil.Configuration.CyConfigCategory item = GlobalConfig.Categories[this.MDIParentPath, forceCreation];
				if (item == null)
				{
					return null;
				}
				categories = item.Categories[string.Concat("Toolbar:", count), forceCreation];
			}
			catch (Exception exception)
			{
				Logging.Log(this, exception);
				return null;
			}
			return categories;
		}

		private void setTabbedMdiManagerState(bool toggle)
		{
			this._tabbedMdiManager.Enabled = toggle;
			// The TabbedMDI button's check is read back from the manager's Enabled value, so the
			// two stay in step.
			StateButtonTool item = this.utmMDIParentManagerBasis.Tools["TabbedMDI"] as StateButtonTool;
			if (item != null)
			{
				item.Checked = this._tabbedMdiManager.Enabled;
			}
		}

		/// <summary>
		/// Writes the MRU list, toolbar layout, tabbed-MDI state and ribbon mode under
		/// MDIParentPath, then persists the user config.
		/// </summary>
		private void saveToolbarsAndToolbarManagerState()
		{
			Brivelin.CyUtil.Configuration.CyConfigCategory item = GlobalConfig.Categories[this.MDIParentPath, true];
			if (item == null)
			{
				return;
			}
			Infragistics.Win.UltraWinToolbars.ListTool mruList = this.utmMDIParentManagerBasis.Tools["MRUFiles"] as Infragistics.Win.UltraWinToolbars.ListTool;
			// Without the MRUFiles list, nothing is saved at all.
			if (mruList == null || mruList.ListToolItems == null)
			{
				return;
			}
			item.Options.Clear();
			int mruIndex = 0;
			ListToolItemsCollection.ListToolItemEnumerator enumerator = mruList.ListToolItems.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Infragistics.Win.UltraWinToolbars.ListToolItem mruItem = enumerator.Current;
					// MRU items are written in list order as MRUFile:0, MRUFile:1 and so on with
					// no gaps, which is the form the loading loop needs to stop at.
					Brivelin.CyUtil.Configuration.CyConfigCategory cyConfigCategory = item.Categories[string.Concat("MRUFile:", mruIndex), true];
					if (cyConfigCategory == null)
					{
						break;
					}
					cyConfigCategory.SetValue("Key", mruItem.Key);
					cyConfigCategory.SetValue("Text", mruItem.Text);
					mruIndex++;
				}
			}
			finally {
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			// In ribbon mode the toolbar layout is not overwritten, so the last layout saved in
			// toolbar mode is kept.
			if (!this.m_ribbonMode)
			{
				this.saveToolbarsConfig(item);
			}
			item.SetValue("TabbedMdiManager", this._tabbedMdiManager.Enabled);
			item.SetValue("Ribbon", this.m_ribbonMode);
			GlobalConfig.UserConfig.PersistChanges();
			IOManager.WriteMRUPaths(item);
			IOManager.WriteFavPaths(item);
		}
		#endregion
	}
}
