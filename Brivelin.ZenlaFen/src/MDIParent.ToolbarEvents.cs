/*
 * Handles the main window's toolbar manager events: tool clicks, the right-click toolbar-list
 * dropdown, viewpoint combo changes and user changes to toolbars, plus the File and View submenu
 * actions and the switch between tabbed and plain MDI children. ToolClick first handles a few keys
 * itself, then updates exclusive check states between triggerChangeEvent and setChangeEvent, and
 * then dispatches the click with the manager's ToolClick event disabled. m_ribbonMode and
 * m_isSwitchingLayout are shared by the ribbon/toolbar buttons, showRibbonToolbars and
 * ToolbarModified. fastToolbarToolsRefresh keeps a newest-first list of at most ten repeatable
 * commands in the quick-access menu.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

using CyApplication = Brivelin.CyCore.Application;

#endregion

namespace Brivelin.ZenlaFen
{
	public partial class MDIParent : Form, IMDIParent
	{
		/// <summary>
		/// Pushes the clicked tool onto the top of the quick-access recent-commands menu. Nothing
		/// is recorded while m_startupDone is false.
		/// </summary>
		private void fastToolbarToolsRefresh(ToolBase tb)
		{
			if (m_startupDone == false)
				return;

			// The quick-access toolbar must hold a PopupMenuTool keyed "ToolStackMenu", or this
			// cast throws.
			PopupMenuTool   pmt = (PopupMenuTool)this.utmMDIParentManagerBasis.Ribbon.QuickAccessToolbar.Tools["ToolStackMenu"];

			String          str_MenuCaption = string.Empty;

			// The caption prefix comes from the owning menu or, failing that, the owning ribbon
			// group; with neither it stays empty.
			if (tb.OwningMenu != null)
				str_MenuCaption = tb.OwningMenu.SharedProps.Caption;
			else if (tb.OwningRibbonGroup != null)
				str_MenuCaption = tb.OwningRibbonGroup.Caption;

			// For example, tool "Line" in group "Draw" gives "Draw - Line", "Draw" in group "Draw"
			// gives "Draw", and "Line" with no owner gives "Line".
			String          str = ( tb.SharedProps.Caption == str_MenuCaption ) ?
				tb.SharedProps.Caption : ((str_MenuCaption != string.Empty) ? str_MenuCaption + " - " : string.Empty) + tb.SharedProps.Caption;


			// A tool with this one key is never recorded in the recent list.
			if (tb.Key == "be556621-0999-4459-87d1-b2b834912d68")
				return;

			// The entry's Tag list holds the clicked tool's key first, then m_lastPlugInToolId
			// when it is set; only the first item is read here and in ToolClick.
			List<string> toolKeys = new List<string>();
			toolKeys.Add(tb.Key);

			if (m_lastPlugInToolId != string.Empty)
				toolKeys.Add(m_lastPlugInToolId);

			int             i;
			ButtonTool      bt;
			List<string>    tag;

			// If an entry already repeats this tool, it moves to the top and no entry is added or
			// changed, so the list has no duplicates.
			for (i = 0; i < pmt.Tools.Count; ++i)
			{ 
				bt = (ButtonTool)pmt.Tools[i];
				tag = bt.SharedProps.Tag as System.Collections.Generic.List<string>;

				if (bt.SharedProps.Tag != null && tag[0].ToString() == tb.Key)
				{ pmt.Tools.Remove(bt); pmt.Tools.InsertTool(0, bt.Key); return;	}
			}

			// Below ten entries a new button keyed "Recent" plus the tool key is made; it is added
			// to the manager only when that key is not yet registered, and then placed first in
			// the menu.
			if (pmt.Tools.Count < 10)
			{
				ButtonTool rtb = new ButtonTool("Recent" + tb.Key);
				Infragistics.Win.Appearance ap = new Infragistics.Win.Appearance();
				ap.Image = tb.SharedProps.AppearancesSmall.Appearance.Image;
				rtb.SharedProps.AppearancesSmall.Appearance = ap;
				rtb.SharedProps.Tag = toolKeys;
				rtb.SharedProps.Caption = str;

				if (!utmMDIParentManagerBasis.Tools.Exists(rtb.Key))
					utmMDIParentManagerBasis.Tools.Add(rtb);

				pmt.Tools.InsertTool(0, rtb.Key);

				utmMDIParentManagerBasis.Tools[rtb.Key].Tag = rtb.Tag;
			}
			else
			{
				// At ten entries the last, oldest entry is removed and reused with the new tag,
				// image and caption, then reinserted first, so the count stays at ten. Its key
				// keeps the tool key it was first made for.
				ButtonTool rtb = (ButtonTool)pmt.Tools[pmt.Tools.Count - 1];
				pmt.Tools.Remove(rtb);

				rtb.SharedProps.Tag = toolKeys;
				rtb.SharedProps.AppearancesSmall.Appearance.Image = tb.SharedProps.AppearancesSmall.Appearance.Image;
				rtb.SharedProps.Caption = str;

				pmt.Tools.InsertTool(0, rtb.Key);
			}
		}

		private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
		{
			if (e.Tool == null) return;
			if (e.Tool.Key == "Tools") return;

			if (e.Tool.Key == "EditProperties")
			{
				if (CyApplication.ActiveDocument != null)
					CyApplication.ActiveDocument.PropertiesDialog(CyApplication.ActiveView.ViewMap);

				return;
			}

			if (e.Tool.Key == "UIRibbon")
			{
				// The ribbon/toolbar switch is ignored while m_isLoading or m_isSwitchingLayout is set. showRibbonToolbars
				// sets m_isSwitchingLayout itself, so this stops re-entry while it changes the checked state of
				// these buttons.
				if (m_isLoading == false && m_isSwitchingLayout == false)
				{
					// Checking UIRibbon in toolbar mode turns ribbon mode on; otherwise
					// m_ribbonMode is kept, and showRibbonToolbars re-applies it and resets both
					// buttons' check states.
					if (((StateButtonTool)e.Tool).Checked && m_ribbonMode == false)
						m_ribbonMode = !m_ribbonMode;

					showRibbonToolbars(true);
				}
				return;
			}

			if (e.Tool.Key == "UIToolBars")
			{
				if (m_isLoading == false && m_isSwitchingLayout == false)
				{
					if (((StateButtonTool)e.Tool).Checked && m_ribbonMode == true)
						m_ribbonMode = !m_ribbonMode;

					showRibbonToolbars(true);
				}
				return;
			}

			// A recent-list entry is replayed as a left click on the manager's tool named by the
			// first key in its Tag; nothing else in this handler runs for it.
			if (e.Tool.OwningMenu == utmMDIParentManagerBasis.Ribbon.QuickAccessToolbar.Tools["ToolStackMenu"])
			{
				List<string> toolKeys = e.Tool.SharedProps.Tag as List<string>;

				if (toolKeys != null && toolKeys.Count > 0)
				{
					ButtonClick(utmMDIParentManagerBasis.Tools[toolKeys[0].ToString()], MouseButtons.Left);
				}
				return;
			}

			ButtonDescriptor button = null;
			bool ChangeEvent = true;
			try
			{
				// The value from triggerChangeEvent is passed back to setChangeEvent in the
				// finally block, so it is restored even when an exception is logged.
				ChangeEvent = triggerChangeEvent();

				// NewSectionView restarts section view interaction, unchecks every state button on
				// the What bar and checks itself. Any other tool except the two SectionViewHow
				// keys unchecks NewSectionView on the Window bar.
				if (e.Tool.Key == "NewSectionView")
				{
					stopSectionViewInteraction();

					foreach (ToolBase tb in _whatBar.Tools)
					{
						StateButtonTool sbt = tb as StateButtonTool;
						if (sbt != null)
						{ sbt.Checked = false; }
					}

					activateSectionViewInteraction();

					StateButtonTool SBT = e.Tool as StateButtonTool;
					if (SBT != null)
					{ SBT.Checked = true; }
				}
				else
					if (e.Tool.Key != "SectionViewHow1" &&
						e.Tool.Key != "SectionViewHow2")
				{
					StateButtonTool SBT = FindStateButtonTool(
						_windowBar.Tools,
						"NewSectionView") as StateButtonTool;

					if (SBT != null && SBT.Checked)
					{ SBT.Checked = false; }
				}

				// A tool in nested menus has no toolbar of its own. The loop climbs OwningMenu
				// until it reaches a menu not owned by another menu and takes that menu's toolbar.
				// For example, a tool in a submenu of a popup on the What bar resolves to the What
				// bar.
				ToolBase tool = e.Tool;
				UltraToolbar toolbar = tool.OwningToolbar;
				if (toolbar == null && tool.OwnerIsMenu)
				{
					ToolBase tb = tool;
					do
					{
						tb = tb.OwningMenu;
					} while (tb != null && tb.OwnerIsMenu);

					if (tb != null)
						toolbar = tb.OwningToolbar;
				}

				if (toolbar != null)
				{
					string sKeyName = toolbar.Key;

					// The toolbar key chooses the exclusive-check rules. What and PlugIn also
					// clear the Modification or What bar, and How searches m_temporaryHowButtons
					// for a descriptor whose ButtonGuid text equals the tool key. If several
					// match, the last one wins.
					switch (sKeyName)
					{
						case "MainMenu":
							break;
						case "Standard":
							break;
						case "Window":
							break;
						case "What":
							CheckExclusiveTool(tool, toolbar, false);
							CheckExclusiveTool(tool, _modificationBar, false);
							break;
						case "How":
							CheckExclusiveTool(tool, toolbar, true);
							foreach (object o in m_temporaryHowButtons)
							{
								ButtonDescriptor bd = o as ButtonDescriptor;
								if (bd != null)
								{
									if (bd.ButtonGuid.ToString() == tool.Key)
										button = bd;
								}
							}
							break;
						case "PlugIn":
							CheckExclusiveTool(tool, toolbar, false);
							CheckExclusiveTool(tool, _whatBar, false);

							// The Tools menu button takes the image and caption of the plug-in
							// tool just chosen.
							_toolsMenuButton.SharedProps.AppearancesSmall.Appearance.Image
								= tool.SharedProps.AppearancesSmall.Appearance.Image;
							_toolsMenuButton.SharedProps.Caption
								= tool.SharedProps.Caption;
							break;
						case "Modification":
							CheckExclusiveTool(tool, toolbar, false);
							CheckExclusiveTool(tool, _whatBar, false);

							if (tool.OwnerIsMenu && tool.Owner == _modificationCategoriesButton)
							{ mm_EntitySelectByValueToolStripMenuItemClicked(); }

							SetSelectionMode(false);
							break;
						default:
							break;
					}
				}
				else
				{
					// A tool with no toolbar whose menu key starts with "Ribbon" makes that menu a
					// radio group: only the clicked state button stays checked.
					PopupMenuTool owningMenu = tool.OwningMenu;
					if (owningMenu != null && owningMenu.Key.StartsWith("Ribbon"))
					{
						foreach (ToolBase tb in owningMenu.Tools)
						{
							StateButtonTool SBT = tb as StateButtonTool;
							if(SBT != null)
								SBT.Checked = (SBT == tool);
						}
					}
				}
			}
			catch (Exception ex) { Logging.Log(this, ex); }
			finally { setChangeEvent(ChangeEvent); }

			// Dispatch runs even when the block above logged an exception. A matched temporary How
			// descriptor with a handler is called with its guid; any other tool goes to
			// ButtonClick. ToolClick events are turned back on in finally.
			try
			{
				utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
				if (button != null && button.ClickHandler != null)
				{
					button.ClickHandler(button.ButtonGuid, null);
				}
				else
				{
					ButtonClick(e.Tool, MouseButtons.Left);
				}
			}
			catch (Exception ex) { Logging.Log(this, ex); }
			finally { utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true); }
		}

		private void showRibbonToolbars(bool bFlag)
		{
			// m_isSwitchingLayout marks a layout switch in progress. ToolbarModified ignores the events raised
			// here, so the switch is not saved as a user change.
			m_isSwitchingLayout = true;

			// When ribbon mode is on and the ribbon is already visible, bFlag is forced false, so
			// the category toolbars are not cleared again below.
			if (m_ribbonMode == true && utmMDIParentManagerBasis.Ribbon.Visible == true)
			{ bFlag = false;	}
			else
			{	utmMDIParentManagerBasis.Ribbon.Visible = m_ribbonMode;	}

			utmMDIParentManagerBasis.HideToolbars = m_ribbonMode;
			utmMDIParentManagerBasis.Toolbars["MainMenubar"].IsMainMenuBar = !m_ribbonMode;

			CyConfigCategory category = GlobalConfig.Categories[MDIParentPath, true];

			StateButtonTool SBT = utmMDIParentManagerBasis.Tools["UIRibbon"] as StateButtonTool;
			if (SBT != null)
				SBT.InitializeChecked(m_ribbonMode);
			SBT = utmMDIParentManagerBasis.Tools["UIToolbars"] as StateButtonTool;
			if (SBT != null)
				SBT.Checked = !m_ribbonMode;

			// In toolbar mode, every toolbar with tools is shown and the menus are rebuilt from
			// the config category; in ribbon mode the category toolbars are cleared only when
			// bFlag is still true.
			if (m_ribbonMode == false)
			{
				foreach (UltraToolbar tb in utmMDIParentManagerBasis.Toolbars)
				{
					if (tb.Tools.Count > 0)
						tb.Visible = true;
				}
				doTheMenusFromAConfig(category);
			}
			else
			{
				if (bFlag == true)
					clearCategoryToolbars(category);
			}

			// Ribbon mode then hides every toolbar except the main menu bar; toolbar mode hides
			// any visible toolbar left with no tools.
			if (m_ribbonMode == true)
			{
				foreach (UltraToolbar tb in utmMDIParentManagerBasis.Toolbars)
				{
					if (tb.IsMainMenuBar == false)
						tb.Visible = false;
				}
			}
			else
			{
				foreach (UltraToolbar tb in utmMDIParentManagerBasis.Toolbars)
				{
					if (tb.Visible == true)
					{	tb.Visible = (tb.Tools.Count > 0);	}
				}
			}

			m_isSwitchingLayout = false;
		}

		private void ultraToolbarsManager1_ToolKeyUpAction(object sender, ToolEventArgs e)
		{
		}

		private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender,
			BeforeToolbarListDropdownEventArgs e)
		{
			UltraToolbarsManager UTM = sender as UltraToolbarsManager;

			// The toolbar list and lock items appear only in toolbar mode.
			e.ShowToolbarMenuItems = !m_ribbonMode;
			e.ShowLockToolbarsMenuItem = !m_ribbonMode;

			if (UTM == null || UTM.ActiveTool == null) 
				return;

			CategoryToolsData ctd = null;

			bool ChangeEvent = true;
			try
			{
				ChangeEvent = triggerChangeEvent();
				// Once an active tool exists the dropdown is cancelled, and the right click is
				// handled below instead.
				e.Cancel = true;

				// The first checked state button on the Tools popup whose key parses as a Guid and
				// maps to a CategoryToolsData sets the category. Keys that do not parse are logged
				// and skipped. A category without a right-click handler ends the search with none.
				if (UTM.ActiveTool.Key == "Tools")
				{
					PopupMenuTool pmt = UTM.ActiveTool as PopupMenuTool;

					if (pmt != null)
					{
						foreach (ToolBase tb in pmt.Tools)
						{
							StateButtonTool SBT = tb as StateButtonTool;
							if (SBT != null && SBT.Checked)
							{
								Guid categoryId;
								try { categoryId = new Guid(SBT.Key); }
								catch (Exception ex) { Logging.Log(this, ex); continue; }
								CategoryToolsData category = m_categories[categoryId] as CategoryToolsData;
								if (category != null)
								{
									if (category.CategoryToolRightClickHandler == null)
									{ break; }
									ctd = category;
									break;
								}
							}
						}
					}
				}
			}
			finally { setChangeEvent(ChangeEvent); }

			try
			{
				utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
				// The category's right-click handler runs before ButtonClick gets the right
				// button; both run with ToolClick events off.
				if(ctd != null)
				{ InvokeToolClickHandler(ctd.CategoryToolRightClickHandler, ActiveMdiChild as IView, Guid.Empty, ctd, null); }
                ButtonClick(UTM.ActiveTool, MouseButtons.Right);
			}
			catch (Exception ex) { Logging.Log(this, ex); }
			finally { utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true); }
		}

		private void ultraToolbarsManager1_ToolValueChanged(object sender, ToolEventArgs e)
		{
			UltraToolbarsManager UTM = sender as UltraToolbarsManager;

			if (UTM != null && UTM.ActiveTool != null)
			{
				String toolKey = UTM.ActiveTool.Key;
				if (toolKey == "ViewPointCombo")
				{
					View3D vmv = ActiveMdiChild as View3D;
					if (vmv != null)
					{
						ViewMap3D vm = vmv.ViewMap as ViewMap3D;
						if (vm != null)
						{
							ValueList valueList = this._viewPointCombo.ValueList;
							// The selected item's viewpoint goes to the active 3D view. The combo
							// is then cleared and shows its tooltip text, so it has no selection
							// afterwards.
							if (valueList.SelectedIndex >= 0 && valueList.SelectedIndex < valueList.ValueListItems.Count)
							{
								BViewPoint vp = valueList.ValueListItems[valueList.SelectedIndex].DataValue as BViewPoint;
								if (vp != null)
									vm.SetViewpoint(vp);
								_viewPointCombo.SelectedItem = null;
								_viewPointCombo.Text = _viewPointCombo.SharedProps.ToolTipText;
							}
						}
					}
				}
			}
		}

		private void ultraToolbarsManager1_ToolbarModified(object sender, ToolbarModifiedEventArgs e)
		{
			// Changes are ignored in ribbon mode and during showRibbonToolbars, so only the user's
			// own changes in toolbar mode are saved.
			if (m_ribbonMode || m_isSwitchingLayout)
				return;

			StateButtonTool SBT = null;
			CyConfigCategory cfg;
			try
			{
				// The "ToolbarMenu" plus toolbar key state button follows the toolbar's
				// visibility; the main menu bar has no such button, and a lookup that throws is
				// logged, which leaves the button null.
				if (e.Toolbar.Key != "MainMenubar")
				{ SBT = utmMDIParentManagerBasis.Tools["ToolbarMenu" + e.Toolbar.Key] as StateButtonTool; }
			}
			catch (Exception ex) { Logging.Log(this, ex); }
			if (SBT != null)
				SBT.Checked = e.Toolbar.Visible;

			// A null config category from saveToolbarAtRuntime stops here, so nothing further is
			// saved.
			cfg = saveToolbarAtRuntime(e.Toolbar, true);
			if (cfg == null)
				return;

			// Tool moves are saved with true and dock or float changes with false. Visibility
			// changes add nothing beyond saveToolbarAtRuntime.
			switch (e.ToolbarChangeType)
			{
				case ToolbarChangeType.ToolMoved:
					saveTlbar(e.Toolbar, cfg, true);
					saveTlbar(e.Toolbar, cfg, true);	break;
				case ToolbarChangeType.DockedPositionChanged:
				case ToolbarChangeType.DockedRowChanged:
				case ToolbarChangeType.DockedColumnChanged:
				case ToolbarChangeType.FloatingLocationChanged:
				case ToolbarChangeType.FloatingSizeChanged:
					saveTlbar(e.Toolbar, cfg, false);	break;
				case ToolbarChangeType.VisibleChanged:
				default:
					break;
			}
		}

		#region File New Submenu
		/// <summary>
		/// Each submenu action logs an exception instead of passing it on, so a failed command
		/// leaves the window running. A new drawing also activates the document viewer toolbox
		/// item.
		/// </summary>
		private void nm_SubmenuNew_Drawing()
		{
			try
			{
				CyApplication.DocManager.NewDocument();
				ActivateToolboxItem(_documentViewer);
			}
			catch (Exception ex) { Logging.Log(this, ex); }
		}

		private void nm_SubmenuNew_Create2DView()
		{
			try
			{
				CyApplication.DocManager.New2DView();
			}
			catch (Exception ex) { Logging.Log(this, ex); }
		}

		private void nm_SubmenuNew_Create3DView()
		{
			try
			{
				CyApplication.DocManager.New3DView();
			}
			catch (Exception ex)
			{ Logging.Log(this, ex); }
		}

		private void nm_SubmenuNew_Create3DFullscreenView()
		{
			try
			{
				CyApplication.DocManager.New3DFullscreenView();
			}
			catch (Exception ex) { Logging.Log(this, ex); }
		}
		#endregion

		#region File Open Submenu
		private void nm_SubmenuOpen_OpenDocument()
		{
			try
			{
				CyApplication.DocManager.OpenDocument(this);
			}
			catch (Exception ex) { Logging.Log(this, ex); }
		}
		#endregion

		#region File Save Submenu
		/// <summary>
		/// bSaveAs is passed through to SaveDocument unchanged.
		/// </summary>
		private void nm_SubmenuSave_DocSave(bool bSaveAs)
		{
			try
			{
				CyApplication.DocManager.SaveDocument(this, bSaveAs);
			}
			catch (Exception ex) { Logging.Log(this, ex); }
		}

		private void nm_SubmenuSave_DocSaveAll()
		{
			try
			{
				CyApplication.DocManager.SaveAllDocuments(this);
			}
			catch (Exception ex) { Logging.Log(this, ex); }
		}
		#endregion

		#region File Close Submenu
		private void nm_SubmenuClose_DocCloseActive()
		{
			try
			{
				CyApplication.DocManager.CloseDocument(this);
			}
			catch (Exception ex) { Logging.Log(this, ex); }
		}
		#endregion

		#region View
		private void nm_SubmenuView_StopSectionView()
		{
			stopSectionViewInteraction();
		}
		#endregion

		private void ViewState(bool _bViewMargin)
		{
			try
			{
				if (_bViewMargin)
				{

					// Each child's form properties are stored by ViewGuid before _tabbedMdiManager.Enabled
					// changes, so the else branch can restore them. Adding a ViewGuid that is
					// already stored may throw, and the exception goes to the message box.
					foreach (Form child in this.MdiChildren)
					{
						MDIChild mdiv = child as MDIChild;
						if (mdiv != null)
						{ m_viewFormProps.Add(mdiv.ViewGuid, mdiv.FormProps.FormProps); }
					}

					// Enabling the tabbed manager happens only after every child's props are
					// stored, so they can be put back when tabbing is turned off.
					this._tabbedMdiManager.Enabled = _bViewMargin;

					foreach (Form child in this.MdiChildren)
					{
						View3D v3 = child as View3D;
						if (v3 != null)
						{
							ViewMap3D vm3 = v3.ViewMap as ViewMap3D;
							if (vm3 != null)
							{
								// After each switch, every 3D view's world view is detached from
								// its handle and reattached to its window.
								vm3.DetachWorldViewFromHandle();
								vm3.AttachWorldViewToWindow();
							}
						}
					}
				}
				else
				{

					try
					{
						this._tabbedMdiManager.Enabled = _bViewMargin;

						foreach (Form child in this.MdiChildren)
						{
							MDIChild mdiv = child as MDIChild;

							if (mdiv != null)
							{
								ICyPersistFormProps cvp = mdiv.FormProps;
								// A null lookup means no props were stored for this view, so its
								// current props are kept.
								object cp = m_viewFormProps[mdiv.ViewGuid];
								if (cp != null)
								{ cvp.FormProps = (CyFormProps)cp; }
							}

							View3D v3 = child as View3D;
							if (v3 != null)
							{
								ViewMap3D vm3 = v3.ViewMap as ViewMap3D;
								if (vm3 != null)
								{
									vm3.DetachWorldViewFromHandle();
									vm3.AttachWorldViewToWindow();
								}
							}
						}
					}
					finally
					{
						// The store is cleared in finally even on failure, so the next enable
						// starts empty.
						m_viewFormProps.Clear();
					}
				}
			}
			catch (Exception ex)
			{ MessageBox.Show(ex.Message); }

		}
	}
}
