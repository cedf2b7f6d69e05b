/*
 * Plug-ins add entries to this MDI form's menus, modification toolbar and ribbon through this part
 * of the form. AddPlugInMenuEntry validates an entry and records its key, or its sub-entry keys,
 * in a per-category dictionary through AddMenuEntryToMap. It then picks the target popup from the
 * category and subcategory, registers a new tool in the toolbars manager's root Tools collection
 * and places an instance of it in that popup. Menu images come from an image list that
 * AddPlugInMenuImage creates on first use, so an entry's ImageIndex is an index that call
 * returned. GetMenuEntryKey searches the file and output dictionaries for a key that is still
 * registered. The remaining methods build modification-toolbar categories, ribbon tools and nested
 * popups, adding tools to the manager's root collection before placing them by key or reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.ZenlaFen.DocMan;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyUtil;
using Brivelin.CyCore.PlugIn;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Appearance = Infragistics.Win.Appearance;

namespace Brivelin.ZenlaFen
{
	public partial class MDIParent : Form, IMDIParent
	{
		#region IMDIParent Members


		/// <summary>
		/// The key is recorded in the category map before the target popup is resolved. An entry
		/// whose category or subcategory matches no popup is therefore remembered but never shown,
		/// and a later call with the same key throws.
		/// </summary>
		public void AddPlugInMenuEntry(PlugInMenuEntry menuEntry)
		{
			if (menuEntry == null)
			{
				throw new BaseArgumentNullException("menuEntry");
			}
			if (String.IsNullOrEmpty(menuEntry.Name))
			{
				throw new BaseArgumentOutOfRangeException("menuEntry.Name");
			}
			// Only an entry with neither a handler nor sub-entries is rejected; an entry with
			// sub-entries and no handler is accepted and becomes a popup tool.
			if ((menuEntry.EventHandler == null) && (menuEntry.SubEntries == null))
			{
				throw new BaseArgumentOutOfRangeException("menuEntry.EventHandler");
			}



			PopupMenuTool popupMenu = null;
			bool addSeperator = false;
			switch (menuEntry.Category)
			{
				case MenuCategories.FileMenu:
				{
					// A duplicate key throws here, before any menu is touched.
					this.AddMenuEntryToMap(menuEntry, ref this._fileMenuPlugInEntries);
					var fileMenuItem = this._mainMenubar.Tools["FileMenu"] as PopupMenuTool;
					if (fileMenuItem != null)
					{
						if (menuEntry.SubCategory == SubMenuCategories.FileMenuRoot)
						{
							popupMenu = fileMenuItem;
							// Count also includes sub-entry keys, because the map stores those in
							// place of the parent. A first entry carrying two sub-entries leaves
							// Count at 2, so it gets no separator.
							addSeperator = ((this._fileMenuPlugInEntries.Count) == 1);
						}
						if (menuEntry.SubCategory == SubMenuCategories.FileMenuImport)
						{
							var subMenuItem = fileMenuItem.Tools["FileImport"] as PopupMenuTool;
							if (subMenuItem != null)
							{
								popupMenu = subMenuItem;
								// The Import submenu is enabled once a plug-in puts something into
								// it.
								subMenuItem.SharedProps.Enabled = true;
							}
						}
					}
					break;
				}
				case MenuCategories.ViewMenu:
				{
					this.AddMenuEntryToMap(menuEntry, ref this._viewMenuPlugInEntries);
					var viewMenuItem = this._mainMenubar.Tools["ViewMenu"] as PopupMenuTool;
					if (viewMenuItem != null)
					{
						if (menuEntry.SubCategory == SubMenuCategories.ViewMenuRoot)
						{
							popupMenu = viewMenuItem;
							addSeperator = ((this._viewMenuPlugInEntries.Count) == 1);
						}
						if (menuEntry.SubCategory == SubMenuCategories.ViewMenuUserInterfaceTools)
						{
							popupMenu = viewMenuItem;
							addSeperator = false;
							// This places the entry directly after ToolTips: if ToolTips sits at
							// index 4, EntryIndex becomes 5 and InsertTool later puts the entry at
							// 5. If ToolTips is missing, EntryIndex keeps the caller's value.
							var subItem = viewMenuItem.Tools["ToolTips"];
							if (subItem != null)
							{
								menuEntry.EntryIndex = viewMenuItem.Tools.IndexOf(subItem) + 1;
							}
						}
					}
					break;
				}
				case MenuCategories.SettingsMenu:
				{
					this.AddMenuEntryToMap(menuEntry, ref this._settingsMenuPlugInEntries);
					var settingsItem = this._mainMenubar.Tools["Settings"] as PopupMenuTool;
					if (settingsItem != null)
					{
						if (menuEntry.SubCategory == SubMenuCategories.SettingsMenuRoot)
						{
							popupMenu = settingsItem;
							addSeperator = ((this._settingsMenuPlugInEntries.Count) == 1);
						}
					}
					break;
				}
				case MenuCategories.OutputMenu:
				{
					this.AddMenuEntryToMap(menuEntry, ref this._outputMenuPlugInEntries);
					var outputItem = this._mainMenubar.Tools["OutputMenu"] as PopupMenuTool;
					if (outputItem != null)
					{
						// All three report subcategories enable the Reports popup. Lists and
						// Roombook then target nested popups, while the root case targets Reports
						// itself. If a nested lookup yields null, nothing is added, although
						// Reports stays enabled.
						if((menuEntry.SubCategory == SubMenuCategories.ReportsLists) || (menuEntry.SubCategory == SubMenuCategories.ReportRoomBook) || (menuEntry.SubCategory == SubMenuCategories.OutputReportRoot))
						{
							var reportItem = outputItem.Tools["Reports"] as PopupMenuTool;
							if (reportItem != null)
							{
								if (menuEntry.SubCategory == SubMenuCategories.OutputReportRoot)
								{
									popupMenu = reportItem;
								}
								if(menuEntry.SubCategory == SubMenuCategories.ReportsLists)
								{
									popupMenu = reportItem.Tools["Lists"] as PopupMenuTool;
								}
								else if (menuEntry.SubCategory == SubMenuCategories.ReportRoomBook)
								{
									popupMenu = reportItem.Tools["Roombook"] as PopupMenuTool;
								}
								reportItem.SharedProps.Enabled = true;
							}
						}
						else if (menuEntry.SubCategory == SubMenuCategories.Output2DFormatsRoot)
						{
							popupMenu = outputItem.Tools["2DFormats"] as PopupMenuTool;
						}
							
						else if (menuEntry.SubCategory == SubMenuCategories.Output3DFormatsRoot)
						{
							popupMenu = outputItem.Tools["3DOutput"] as PopupMenuTool;
						}

						else if (menuEntry.SubCategory == SubMenuCategories.OutputBatchRoot)
						{
							popupMenu = outputItem.Tools["BatchOutput"] as PopupMenuTool;
						}

						else if (menuEntry.SubCategory == SubMenuCategories.OutputCNCRoot)
						{
							popupMenu = outputItem.Tools["CNC"] as PopupMenuTool;
						}
					}
					break;
				}
				case MenuCategories.HelpMenu:
				{
					this.AddMenuEntryToMap(menuEntry, ref this._helpMenuPlugInEntries);
					var helpItem = this._mainMenubar.Tools["HelpMenu"] as PopupMenuTool;
					if (helpItem != null)
					{
						if (menuEntry.SubCategory == SubMenuCategories.HelpMenuRoot)
						{
							popupMenu = helpItem;
							addSeperator = ((this._helpMenuPlugInEntries.Count) == 1);
						}
						else if (menuEntry.SubCategory == SubMenuCategories.HelpMenuPlugIns)
						{
							var subMenuItem = helpItem.Tools["PlugInHelp"] as PopupMenuTool;
							if (subMenuItem != null)
							{
								popupMenu = subMenuItem;
								subMenuItem.SharedProps.Enabled = true;
							}
						}
					}
					break;
				}
				default:
				{
					break;
				}
			}

			// Only continue if a popupmenu was found.
			if (popupMenu != null)
			{
				popupMenu.SharedProps.Enabled = true;
				ToolBase tool;
				// Checkable entries become state buttons shown with a checkmark. Otherwise
				// SubEntries decides between a plain button and a popup that will hold the
				// sub-entries.
				if (menuEntry.IsCheckable)
				{
					var bTool = new StateButtonTool(menuEntry.Key);
					bTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
					tool = bTool;
				}
				else
				{
					tool = menuEntry.SubEntries == null ? (ToolBase)new ButtonTool(menuEntry.Key) : new PopupMenuTool(menuEntry.Key);
				}
				if (menuEntry.ImageIndex >= 0)
				{
					// A bad index, or a null image list because AddPlugInMenuImage was never
					// called, throws here. The exception is logged and the tool falls back to text
					// only.
					try
					{
						var imageAppearance = new Appearance();
						imageAppearance.Image = this._imageListPlugInMenus.Images[menuEntry.ImageIndex];
						tool.SharedProps.AppearancesSmall.Appearance = imageAppearance;
						tool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
					}
					catch (Exception exc)
					{
						Logging.Log(this, exc);
						tool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
					}
				}
				else
				{
					tool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
				}
				tool.SharedProps.Caption = menuEntry.Name;
				tool.SharedProps.CustomizerCaption = menuEntry.Name;
				// The tool must exist in the root collection before the popup can refer to it by
				// key through InsertTool or AddTool.
				this.utmMDIParentManagerBasis.Tools.Add(tool);
				
				// Each sub-entry becomes a plain button that is registered in the root collection
				// and then added to the popup tool. Sub-entries' own SubEntries are not read.
				if (menuEntry.SubEntries != null) {
					foreach (var subEntry in menuEntry.SubEntries)
					{
						ButtonTool subTool = new ButtonTool(subEntry.Key);
						if (subEntry.ImageIndex >= 0)
						{
							try
							{
								var imageAppearance = new Appearance();
								imageAppearance.Image = this._imageListPlugInMenus.Images[subEntry.ImageIndex];
								subTool.SharedProps.AppearancesSmall.Appearance = imageAppearance;
								subTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
							}
							catch (Exception exc)
							{
								Logging.Log(this, exc);
								subTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
							}
						}
						else
						{
							subTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
						}
						subTool.SharedProps.Caption = subEntry.Name;
						subTool.SharedProps.CustomizerCaption = subEntry.Name;
						this.utmMDIParentManagerBasis.Tools.Add(subTool);
						((PopupMenuTool)tool).Tools.Add(subTool);
					}
				}
				

				// A placement failure, such as an EntryIndex past the end of the popup, is only
				// logged. The tool stays in the root collection and its key stays in the map.
				try
				{
					if (menuEntry.EntryIndex >= 0)
					{
						popupMenu.Tools.InsertTool(menuEntry.EntryIndex, menuEntry.Key);
					}
					else
					{
						popupMenu.Tools.AddTool(menuEntry.Key);
					}

					// User-interface tools get a second instance in the UserInterface popup, which
					// is fetched from the root collection.
					if (menuEntry.SubCategory == SubMenuCategories.ViewMenuUserInterfaceTools)
					{
						if (menuEntry.SubCategory == SubMenuCategories.ViewMenuUserInterfaceTools)
						{
							((PopupMenuTool)this.utmMDIParentManagerBasis.Tools["UserInterface"]).Tools.Add(tool);
						}
					}
				}
				catch (Exception exc)
				{
					Logging.Log(this, exc);
				}


				// Marking the instance first in its group draws a separator above it.
				if (addSeperator)
				{
					popupMenu.Tools[menuEntry.Key].InstanceProps.IsFirstInGroup = true;
				}
			}
		}

		/// <summary>
		/// The map is passed by ref so that a null field is created here and written back to the
		/// form. With sub-entries, only their keys are stored and the parent's key is not. A
		/// duplicate part-way through leaves the earlier sub-entries already in the map.
		/// </summary>
		private void AddMenuEntryToMap(PlugInMenuEntry menuEntry, ref StringObjectDictionary map)
		{
			if (map == null)
			{
				map = new StringObjectDictionary();
			}
			if (menuEntry.SubEntries != null)
			{
				foreach (var pME in menuEntry.SubEntries)
				{
					if (map.ContainsKey(pME.Key))
					{
						throw new BaseArgumentOutOfRangeException("menuEntry.Key", "Entry-Key already present");
					}
					map.Add(pME.Key, pME);
				}
			}
			else
			{
				if (map.ContainsKey(menuEntry.Key))
				{
					throw new BaseArgumentOutOfRangeException("menuEntry.Key", "Entry-Key already present");
				}
				map.Add(menuEntry.Key, menuEntry);
			}
		}

		/// <summary>
		/// Only the file and output maps are searched, in that order. The method returns an empty
		/// string instead of null when neither has a match.
		/// </summary>
		public string GetMenuEntryKey(string menuEntry, int index)
		{
			var key = GetMenuEntryKey(this._fileMenuPlugInEntries, menuEntry, index);
			if (key == null)
			{
				key = this.GetMenuEntryKey(this._outputMenuPlugInEntries, menuEntry, index);
			}
			return key ?? String.Empty;
		}

		/// <summary>
		/// This returns the first entry in enumeration order whose PlugInIndex equals index and
		/// whose plug-in's ToString equals menuEntry, provided its tool is still in the root
		/// collection. Because of how the map is filled, entries that had sub-entries are found by
		/// their sub-entry keys.
		/// </summary>
		private string GetMenuEntryKey(StringObjectDictionary map, string menuEntry, int index)
		{
			if (map == null)
			{
				return null;
			}
			foreach (var pair in map)
			{
				var pME = pair.Value as PlugInMenuEntry;
				if ((pME != null) && (pME.PlugInIndex == index) && (pME.PlugIn.ToString() == menuEntry))
				{
					if (this.utmMDIParentManagerBasis.Tools[pME.Key] != null)
					{
						return pME.Key;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The list is created on the first call with 32-bit colour and 16x16 images. The returned
		/// position is the value callers pass as ImageIndex.
		/// </summary>
		public int AddPlugInMenuImage(Image menuImage, Color transparentColor)
		{
			if (this._imageListPlugInMenus == null)
			{
				this._imageListPlugInMenus = new ImageList();
				this._imageListPlugInMenus.ColorDepth = ColorDepth.Depth32Bit;
				this._imageListPlugInMenus.ImageSize = new Size(16, 16);
			}
			return this._imageListPlugInMenus.Images.Add(menuImage, transparentColor);
		}


		/// <summary>
		/// A category already on the categories button reuses its tool list from _toolsMap, which
		/// is matched by tool key. A new category gets a state button, a fresh list and, when the
		/// ribbon tab exists, a popup keyed "Menu" plus the category name. Then, if tool is given,
		/// a state button for it is added hidden to the modification bar and also placed in that
		/// ribbon popup.
		/// </summary>
		public void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup)
		{
			if (categoryName == null || (categoryImageIndex<0) || categoryImages == null)
				return;

			StateButtonTool categoryStateButtonTool = null;
			CategoryToolList categoryKeyValuePair = null;

			foreach (var item in _modificationCategoriesButton.Tools)
			{
				if (item.Key == categoryName)
				{
					categoryStateButtonTool = item as StateButtonTool;

					foreach (KeyValuePair<ToolBase, CategoryToolList> keyPair in this._toolsMap)
					{
						if (keyPair.Key.Key == item.Key)
						{
							categoryKeyValuePair = keyPair.Value;
							break;
						}
					}
					// The break leaves the outer loop once the list is found. Reaching the throw
					// means a category button exists without a map entry.
					if (categoryKeyValuePair != null)
						break;


					throw new BaseInvalidOperationException("No Map-Informations for the tool found");
				}
			}


			var ribbonPane = this.getRibbonTabFromApplicationRibbonTab(ribbon);


			if (categoryStateButtonTool == null)
			{
				categoryStateButtonTool = new StateButtonTool(categoryName);
				var categoryAppearance = new Appearance();
				categoryAppearance.Image = categoryImages.Images[categoryImageIndex];

				// Only the image is copied into the tool's existing small appearance;
				// categoryAppearance serves only as a holder for it.
				categoryStateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = categoryAppearance.Image;
				categoryStateButtonTool.SharedProps.Caption = categoryName;
				categoryStateButtonTool.SharedProps.CustomizerCaption = categoryName;

				utmMDIParentManagerBasis.Tools.Add(categoryStateButtonTool);
				_modificationCategoriesButton.Tools.AddTool(categoryStateButtonTool.Key);


				categoryKeyValuePair = new CategoryToolList();
				_toolsMap.Add(new KeyValuePair<ToolBase, CategoryToolList>(categoryStateButtonTool, categoryKeyValuePair));

				if (ribbonPane != null)
				{
					var categoryMenu = new PopupMenuTool("Menu" + categoryName);
					categoryMenu.SharedProps.AppearancesSmall.Appearance.Image = categoryAppearance.Image;
					categoryMenu.SharedProps.Caption = categoryName;
					categoryMenu.SharedProps.CustomizerCaption = categoryName;
					utmMDIParentManagerBasis.Tools.Add(categoryMenu);

					if (ribbonPane.Groups.Exists(ribbonGroup))
						ribbonPane.Groups[ribbonGroup].Tools.Add(categoryMenu);

				}
			}

			if (tool == null)
				return;

			var appearance = new Appearance();
			// The button key is the ToolID text, and it is later reused as the key on the
			// modification bar.
			var toolbarButton = new StateButtonTool(tool.ToolID.ToString());
			appearance.Image = categoryImages.Images[tool.ToolImageIndex];
			toolbarButton.SharedProps.AppearancesSmall.Appearance = appearance;
			toolbarButton.SharedProps.Caption = tool.ToolName;
			toolbarButton.SharedProps.CustomizerCaption = tool.ToolName;
			// New tool buttons start disabled, and their instance on the modification bar is
			// hidden.
			toolbarButton.SharedProps.Enabled = false;

			if (tool.DisplayStyle == ToolsData.ToolStyle.ImageAndText)
				toolbarButton.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;

			utmMDIParentManagerBasis.Tools.Add(toolbarButton);
			_modificationBar.Tools.AddTool(toolbarButton.Key);
			_modificationBar.Tools[toolbarButton.Key].InstanceProps.Visible = DefaultableBoolean.False;

			// Pairing the button with its ToolsData in the category's list links the UI tool to
			// its data.
			categoryKeyValuePair.Add(new KeyValuePair<ToolBase, ToolsData>(toolbarButton, tool));

			if (ribbonPane != null)
			{
				if (ribbonPane.Groups.Exists(ribbonGroup))
				{
					var categoryMenu = ribbonPane.Groups[ribbonGroup].Tools["Menu" + categoryName] as PopupMenuTool;
					if (categoryMenu != null)
					{
						categoryMenu.Tools.Add(toolbarButton);
					}
				}
			}
		}

		/// <summary>
		/// A ButtonTool or PopupMenuTool keyed by ToolID is built, using the category image and not
		/// the tool's own ToolImageIndex. Child tools are only referenced if already present in the
		/// root collection. With createSubMenu, SubMenu-type children are added first as nested
		/// popups, so children [A, S as submenu, B] end up ordered S, A, B.
		/// </summary>
		public void RibbonTabAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup, bool createSubMenu)
		{
			if (categoryName == null || (categoryImageIndex < 0) || categoryImages == null)
				return;

			ToolBase ribbonTab = null;

			var ribbonPane = this.getRibbonTabFromApplicationRibbonTab(ribbon);

			if(tool.RibbonToolType == ToolsData.TypeOfTool.ButtonTool)
				ribbonTab = new ButtonTool(tool.ToolID.ToString());
			else
				ribbonTab = new PopupMenuTool(tool.ToolID.ToString());

			ribbonTab.SharedProps.AppearancesSmall.Appearance.Image = categoryImages.Images[categoryImageIndex];
			ribbonTab.SharedProps.Caption = tool.ToolName;
			ribbonTab.SharedProps.ToolTipText = tool.ToolTipText;

			utmMDIParentManagerBasis.Tools.Add(ribbonTab);

			if (tool.SubOrHowTools != null)
			{
				var popMenu = ribbonTab as PopupMenuTool;
				if (popMenu != null)
				{
					if (createSubMenu)
					{
						for (int i = 0; i < tool.SubOrHowTools.Count; i++)
						{
							if (tool.SubOrHowTools[i].RibbonToolType == ToolsData.TypeOfTool.SubMenu)
							{
								PopupMenuTool submenu = new PopupMenuTool(tool.SubOrHowTools[i].ToolID.ToString());
								submenu.SharedProps.AppearancesSmall.Appearance.Image = categoryImages.Images[tool.SubOrHowTools[i].ToolImageIndex];
								submenu.SharedProps.Caption = tool.SubOrHowTools[i].ToolName;

								submenu.SharedProps.ToolTipText = tool.SubOrHowTools[i].ToolTipText;

								if (!utmMDIParentManagerBasis.Tools.Exists(submenu.Key))
								{
									this.utmMDIParentManagerBasis.Tools.Add(submenu);
								}
								// submenu must have new popupmenu item.
								for (int j = 0; j < tool.SubOrHowTools[i].SubOrHowTools.Count; j++)
								{
									ToolsData subtool = tool.SubOrHowTools[i].SubOrHowTools[j];

									if (utmMDIParentManagerBasis.Tools.Exists(tool.SubOrHowTools[i].SubOrHowTools[j].ToolID.ToString()))
									{
										submenu.Tools.Add(this.utmMDIParentManagerBasis.Tools[subtool.ToolID.ToString()]);
									}
								}
								popMenu.Tools.Add(submenu);
							}
						}
					}
					for (int i = 0; i < tool.SubOrHowTools.Count; i++)
					{
						
						// This skips children that were already turned into nested popups above,
						// so none is added twice.
						if (!createSubMenu || tool.SubOrHowTools[i].RibbonToolType != ToolsData.TypeOfTool.SubMenu)
						{
							if (utmMDIParentManagerBasis.Tools.Exists(tool.SubOrHowTools[i].ToolID.ToString()))
							{
								popMenu.Tools.Add(this.utmMDIParentManagerBasis.Tools[tool.SubOrHowTools[i].ToolID.ToString()]);
							}
						}
					}
				}
			}



			// Without a matching tab and group, the tool is registered in the root collection but
			// shown nowhere.
			if (ribbonPane != null && ribbonPane.Groups.Exists(ribbonGroup))
			{
				ribbonPane.Groups[ribbonGroup].Tools.AddTool(ribbonTab.Key);

			}
		}


		/// <summary>
		/// The parent must already exist in the root collection and be a popup, and ButtonTool-type
		/// data is ignored. A new key creates a submenu filled with existing child tools. For a key
		/// already present, the existing root tool is added as is, and the new caption, image and
		/// children are not applied.
		/// </summary>
		public void RibbonToolAddPopupMenu(ImageList imageList, ToolsData tool, string parentToolId, bool cretaSubPopupMenus = false)
		{
			if (!this.utmMDIParentManagerBasis.Tools.Exists(parentToolId))
				return;

			// check if parent is a popup menu.
			var popMenu = this.utmMDIParentManagerBasis.Tools[parentToolId] as PopupMenuTool;

			if (popMenu == null)
				return;

			// Only accept submenus.
			if (tool.RibbonToolType == ToolsData.TypeOfTool.ButtonTool)
				return;

			PopupMenuTool submenu = new PopupMenuTool(tool.ToolID.ToString());
			submenu.SharedProps.AppearancesSmall.Appearance.Image = imageList.Images[tool.ToolImageIndex];
			submenu.SharedProps.Caption = tool.ToolName;
			
			submenu.SharedProps.ToolTipText = tool.ToolTipText;
			if (this.utmMDIParentManagerBasis.Tools.IndexOf(submenu.Key) < 0)
			{
				this.utmMDIParentManagerBasis.Tools.Add(submenu);

				// submenu must have new popupmenu item.
				for (int i = 0; i < tool.SubOrHowTools.Count; i++)
				{
					ToolsData subtool = tool.SubOrHowTools[i];

					if (this.utmMDIParentManagerBasis.Tools.Exists(subtool.ToolID.ToString()))
					{
						submenu.Tools.Add(this.utmMDIParentManagerBasis.Tools[subtool.ToolID.ToString()]);
					}
				}
				popMenu.Tools.Add(submenu);
			}
			else
			{
				// if the submenu already exits adds its as reference
				popMenu.Tools.Add(this.utmMDIParentManagerBasis.Tools[submenu.Key]);
			}
		}



		#endregion
	}
}
