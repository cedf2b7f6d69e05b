/*
 * Keeps the main window's toolbar, menu and ribbon tools in step with the active 3D view and the
 * global drawing settings, and sets up the catalog directories, status bar panels and tabbed MDI.
 * The two update methods write Checked and Enabled on tools while ToolClick events are switched
 * off on the shared toolbar manager, and switch them back on in a finally block.
 * CheckExclusiveTool gives radio-button behaviour to a group of state buttons and mirrors the
 * chosen item onto its parent popup menu. SetToolState walks a tool and, for popup menus, all
 * nested tools, applying enabled and visible flags with exceptions for hidden tools and for listed
 * keys.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Brivelin.CyBase;
using Brivelin.CyCore; 
using Brivelin.CyUtil; 
using Brivelin.CyPlugIn; 
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.Cy3DLibrary;
using Brivelin.CyAEC;
using Brivelin.DalbeNia;
using Brivelin.DalbeNia.DocTypes;
 
namespace Brivelin.ZenlaFen
{
	public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
	{
		/// <summary>
		/// Enables or disables every view bar tool and the Adjust 3D View menu and ribbon entries,
		/// then, only when enabled and a view is given, sets the display mode, ortho, internal
		/// lights and background buttons from that view.
		/// </summary>
		private void UpdateViewToolsState(bool enabled, ViewMap3D view)
		{
			// ToolClick events are turned off first so that setting Checked on state buttons below
			// does not run the click handlers as if the user had clicked; the outer finally turns
			// them back on even when a branch returns early or throws.
			this.utmMDIParentManagerBasis.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
			try
			{
			// Every tool on the view bar gets the same Enabled value, including the popup menus
			// whose checked items are set further down.
			Infragistics.Win.UltraWinToolbars.ToolEnumerator toolEnumerator = this.m_viewBar.Tools.GetEnumerator();
			try
			{
				while (toolEnumerator.MoveNext())
				{
					Infragistics.Win.UltraWinToolbars.ToolBase current = toolEnumerator.Current;
					current.SharedProps.Enabled = enabled;
				}
			}
			finally
			{
				// The enumerator is disposed only if it implements IDisposable, which the cast
				// checks at run time.
				IDisposable disposable = toolEnumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			// Any exception from these menu and ribbon lookups is caught and ignored, so the view
			// bar update below still runs when a key cannot be resolved.
			try
			{
				// The as-cast leaves tool null when ViewMenu is not a popup menu, and that branch
				// is then skipped.
				Infragistics.Win.UltraWinToolbars.ToolBase tool = this._mainMenubar.Tools["ViewMenu"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool;
				if (tool != null)
				{
					Infragistics.Win.UltraWinToolbars.PopupMenuTool viewMenu = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)tool;
					Infragistics.Win.UltraWinToolbars.ToolBase adjust3DViewTool = viewMenu.Tools["Adjust3DView"];
					if (adjust3DViewTool != null)
					{
						adjust3DViewTool.SharedProps.Enabled = enabled;
					}
				}
				// The ribbon path is resolved through tab, group and tool keys in turn; the same
				// variable is reused for the ribbon tool.
				tool = this.utmMDIParentManagerBasis.Ribbon.Tabs["RibbonView"].Groups["ViewNew"].Tools["AdjustView3D"];
				tool.SharedProps.Enabled = enabled;
			}
			catch (Exception)
			{
			}
			// With enabled false or no view, the tools are only disabled and their checked states
			// keep whatever they showed before.
			if (enabled && view != null)
			{
				// The Display Mode popup shows the image of its checked item, so each branch
				// checks the matching button and copies that button's small image onto the menu.
				Infragistics.Win.UltraWinToolbars.ToolBase viewBarTool = this.m_viewBar.Tools["DisplayMode"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool;
				if (viewBarTool != null)
				{
					Infragistics.Win.UltraWinToolbars.PopupMenuTool displayModeMenu = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)viewBarTool;
					// For example, ModeHiddenLine selects the DispHiddenLine button; a display
					// mode that matches none of the five branches leaves the menu unchanged.
					DisplayMode displayMode = view.DisplayMode;
					Infragistics.Win.UltraWinToolbars.ToolBase displayModeTool;
					if (displayMode == DisplayMode.ModeWire)
					{
						displayModeTool = (displayModeMenu.Tools["DispWire"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (displayModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool displayModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)displayModeTool;
							displayModeButton.Checked = true;
							// Only Checked is set to true here; clearing the other display mode
							// buttons is left to the button group or other code.
							displayModeMenu.SharedProps.AppearancesSmall.Appearance.Image = displayModeButton.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (displayMode == DisplayMode.ModeInklined)
					{
						displayModeTool = (displayModeMenu.Tools["DispInklined"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (displayModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool displayModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)displayModeTool;
							displayModeButton.Checked = true;
							displayModeMenu.SharedProps.AppearancesSmall.Appearance.Image = displayModeButton.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (displayMode == DisplayMode.ModeFullFeatured)
					{
						displayModeTool = (displayModeMenu.Tools["DispFullFeatured"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (displayModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool displayModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)displayModeTool;
							displayModeButton.Checked = true;
							displayModeMenu.SharedProps.AppearancesSmall.Appearance.Image = displayModeButton.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (displayMode == DisplayMode.ModeGTex)
					{
						displayModeTool = (displayModeMenu.Tools["DispGTex"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (displayModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool displayModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)displayModeTool;
							displayModeButton.Checked = true;
							displayModeMenu.SharedProps.AppearancesSmall.Appearance.Image = displayModeButton.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
					else if (displayMode == DisplayMode.ModeHiddenLine)
					{
						displayModeTool = (displayModeMenu.Tools["DispHiddenLine"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (displayModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool displayModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)displayModeTool;
							displayModeButton.Checked = true;
							displayModeMenu.SharedProps.AppearancesSmall.Appearance.Image = displayModeButton.SharedProps.AppearancesSmall.Appearance.Image;
						}
					}
				}
				// The ortho and internal lights buttons follow the view's flags directly, so they
				// are set to false as well as true.
				viewBarTool = (this.m_viewBar.Tools["ViewOrtho"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
				if (viewBarTool != null)
				{
					Infragistics.Win.UltraWinToolbars.StateButtonTool orthoButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)viewBarTool;
					orthoButton.Checked = view.IsOrtho;
				}
				// A missing key or a tool that is not a state button gives null and that setting
				// is skipped.
				viewBarTool = (this.m_viewBar.Tools["InternalLights"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
				if (viewBarTool != null)
				{
					Infragistics.Win.UltraWinToolbars.StateButtonTool internalLightsButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)viewBarTool;
					internalLightsButton.Checked = view.InternalLightsOn;
				}
				// Background mode is handled last because each switch case returns from the
				// method, which still runs the outer finally that restores ToolClick events.
				viewBarTool = (this.m_viewBar.Tools["BackgroundMode"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool);
				if (viewBarTool != null)
				{
					Infragistics.Win.UltraWinToolbars.PopupMenuTool backgroundModeMenu = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)viewBarTool;
					BackgroundMode backgroundMode = view.BackgroundMode;
					Infragistics.Win.UltraWinToolbars.ToolBase backgroundModeTool;
					// For example, BackgroundMode.Tile checks BackPicTile and puts its image on
					// the Background Mode menu.
					switch (backgroundMode)
					{
					case BackgroundMode.None:
						backgroundModeTool = (backgroundModeMenu.Tools["BackColor"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (backgroundModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool backgroundModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)backgroundModeTool;
							backgroundModeButton.Checked = true;
							backgroundModeMenu.SharedProps.AppearancesSmall.Appearance.Image = backgroundModeButton.SharedProps.AppearancesSmall.Appearance.Image;
							return;
						}
						return;
					case BackgroundMode.Image:
						backgroundModeTool = (backgroundModeMenu.Tools["BackPic"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (backgroundModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool backgroundModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)backgroundModeTool;
							backgroundModeButton.Checked = true;
							backgroundModeMenu.SharedProps.AppearancesSmall.Appearance.Image = backgroundModeButton.SharedProps.AppearancesSmall.Appearance.Image;
							return;
						}
						return;
					case BackgroundMode.Tile:
						backgroundModeTool = (backgroundModeMenu.Tools["BackPicTile"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (backgroundModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool backgroundModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)backgroundModeTool;
							backgroundModeButton.Checked = true;
							backgroundModeMenu.SharedProps.AppearancesSmall.Appearance.Image = backgroundModeButton.SharedProps.AppearancesSmall.Appearance.Image;
							return;
						}
						return;
					case BackgroundMode.Center:
						backgroundModeTool = (backgroundModeMenu.Tools["BackPicCenter"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (backgroundModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool backgroundModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)backgroundModeTool;
							backgroundModeButton.Checked = true;
							backgroundModeMenu.SharedProps.AppearancesSmall.Appearance.Image = backgroundModeButton.SharedProps.AppearancesSmall.Appearance.Image;
							return;
						}
						return;
					case BackgroundMode.Gradient:
						backgroundModeTool = (backgroundModeMenu.Tools["BackGradient"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (backgroundModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool backgroundModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)backgroundModeTool;
							backgroundModeButton.Checked = true;
							backgroundModeMenu.SharedProps.AppearancesSmall.Appearance.Image = backgroundModeButton.SharedProps.AppearancesSmall.Appearance.Image;
							return;
						}
						return;
					case BackgroundMode.Environment:
						backgroundModeTool = (backgroundModeMenu.Tools["BackPicEnvironment"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
						if (backgroundModeTool != null)
						{
							Infragistics.Win.UltraWinToolbars.StateButtonTool backgroundModeButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool)backgroundModeTool;
							backgroundModeButton.Checked = true;
							backgroundModeMenu.SharedProps.AppearancesSmall.Appearance.Image = backgroundModeButton.SharedProps.AppearancesSmall.Appearance.Image;
							return;
						}
						return;
					// Any background mode not listed leaves the menu as it was.
					default:
						return;
					}
				}
			}
			}
			finally
			{
				// Re-enabling is unconditional here, so a caller that had ToolClick already
				// disabled will find it enabled after this method returns.
				this.utmMDIParentManagerBasis.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
			}
		}

		
		/// <summary>
		/// Sets the Grid, Snap, Snap on Objects, Show Line Width and Show Guides buttons on the
		/// standard bar from the current application settings.
		/// </summary>
		private void UpdateDrawingAidsState()
		{
			// The current ToolClick state is saved so that events are only switched off and back
			// on when they were on at entry; if a caller has already disabled them, they stay
			// disabled after return.
			bool toolClickEnabled = this.utmMDIParentManagerBasis.EventManager.IsEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick);
			try
			{
				if (toolClickEnabled)
				{
					this.utmMDIParentManagerBasis.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
				}
				// Each setting is applied only when its key gives a StateButtonTool; the as-cast
				// yields null otherwise and that button is skipped.
				Infragistics.Win.UltraWinToolbars.ToolBase toolBase = this._standardBar.Tools["Grid"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
				if (toolBase != null)
				{
					Infragistics.Win.UltraWinToolbars.StateButtonTool button = (Infragistics.Win.UltraWinToolbars.StateButtonTool)toolBase;
					button.Checked = Brivelin.CyCore.Application.Settings.Grid.Enabled;
				}
				toolBase = (this._standardBar.Tools["Snap"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
				if (toolBase != null)
				{
					Infragistics.Win.UltraWinToolbars.StateButtonTool button = (Infragistics.Win.UltraWinToolbars.StateButtonTool)toolBase;
					button.Checked = Brivelin.CyCore.Application.Settings.Snap.Enabled;
				}
				toolBase = (this._standardBar.Tools["SnapOnObjects"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
				if (toolBase != null)
				{
					Infragistics.Win.UltraWinToolbars.StateButtonTool button = (Infragistics.Win.UltraWinToolbars.StateButtonTool)toolBase;
					button.Checked = Brivelin.CyCore.Application.Settings.SnapOnObjects.Enabled;
				}
				toolBase = (this._standardBar.Tools["ShowLineWidth"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
				if (toolBase != null)
				{
					Infragistics.Win.UltraWinToolbars.StateButtonTool button = (Infragistics.Win.UltraWinToolbars.StateButtonTool)toolBase;
					button.Checked = Brivelin.CyCore.Application.Settings.Common.ShowLineWidth;
				}
				toolBase = (this._standardBar.Tools["ShowGuides"] as Infragistics.Win.UltraWinToolbars.StateButtonTool);
				if (toolBase != null)
				{
					Infragistics.Win.UltraWinToolbars.StateButtonTool button = (Infragistics.Win.UltraWinToolbars.StateButtonTool)toolBase;
					button.Checked = Brivelin.CyCore.Application.Settings.Common.ShowGuides;
				}
			}
			finally
			{
				// Runs whether or not a button update throws, so an exception cannot leave
				// ToolClick events turned off.
				if (toolClickEnabled)
				{
					this.utmMDIParentManagerBasis.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
				}
			}
		}

		
		/// <summary>
		/// Makes tool the only checked state button among the toolbar's tools and, when it sits in
		/// a popup menu, among that menu's tools too. With visibleOnly true, tools whose instance
		/// visibility is not exactly True keep their Checked value; for example with A, hidden B
		/// and checked C, passing A checks A, unchecks C and leaves B alone.
		/// </summary>
		private static void CheckExclusiveTool(Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar, bool visibleOnly)
		{
			Infragistics.Win.UltraWinToolbars.ToolEnumerator toolEnumerator = toolbar.Tools.GetEnumerator();
			try
			{
				while (toolEnumerator.MoveNext())
				{
					Infragistics.Win.UltraWinToolbars.ToolBase toolbarTool = toolEnumerator.Current;
					// DefaultableBoolean.Default counts as not visible here, so such tools are
					// skipped when visibleOnly is true.
					if (!visibleOnly || toolbarTool.InstanceProps.Visible == Infragistics.Win.DefaultableBoolean.True)
					{
						Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool = toolbarTool as Infragistics.Win.UltraWinToolbars.StateButtonTool;
						if (stateButtonTool != null)
						{
							// Compared by reference, so a tool that is not on this toolbar leaves
							// every considered state button unchecked.
							stateButtonTool.Checked = (stateButtonTool == tool);
						}
					}
				}
			}
			finally
			{
				IDisposable disposable = toolEnumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			// The menu pass happens after the toolbar pass, so both collections end up with the
			// same single checked tool.
			if (tool.OwnerIsMenu)
			{
				Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool = tool.OwningMenu;
				if (popupMenuTool != null)
				{
					toolEnumerator = popupMenuTool.Tools.GetEnumerator();
					try
					{
						while (toolEnumerator.MoveNext())
						{
							Infragistics.Win.UltraWinToolbars.ToolBase menuTool = toolEnumerator.Current;
							if (!visibleOnly || menuTool.InstanceProps.Visible == Infragistics.Win.DefaultableBoolean.True)
							{
								Infragistics.Win.UltraWinToolbars.StateButtonTool menuStateButton = menuTool as Infragistics.Win.UltraWinToolbars.StateButtonTool;
								if (menuStateButton != null)
								{
									menuStateButton.Checked = (menuStateButton == tool);
								}
							}
						}
					}
					finally
					{
						IDisposable disposable = toolEnumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
					// The popup menu takes the chosen tool's image and caption so the closed menu
					// shows the current choice.
					popupMenuTool.SharedProps.AppearancesSmall.Appearance.Image = tool.SharedProps.AppearancesSmall.Appearance.Image;
					popupMenuTool.SharedProps.Caption = tool.SharedProps.Caption;
				}
			}
		}

		
		/// <summary>
		/// Points the catalog at GlobalConfig.CatalogPath and derives its objects, textures,
		/// materials and 2D graphics folders from the default path entry registered for each file
		/// type, resolved against that root.
		/// </summary>
		private void InitCatalogDirectories()
		{
			this._catalog.RootDirectory = GlobalConfig.CatalogPath;
			this._catalog.ObjectsDirectory = IOManager.IORegistry[CyFileType.Objects].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
			this._catalog.TexturesDirectory = IOManager.IORegistry[CyFileType.Textures].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
			this._catalog.MaterialsDirectory = IOManager.IORegistry[CyFileType.Materials].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
			this._catalog.Graphics2DDirectory = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
			// The AEC folder comes from GlobalConfig.AECPaths and not from the IO registry, but is
			// resolved against the same catalog root.
			this._catalog.AECDirectory = GlobalConfig.AECPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
		}

		
		/// <summary>
		/// Adds four control-style panels to the status bar and keeps references to them in the
		/// fields used later for the status text and X, Y and Z coordinates.
		/// </summary>
		private void CreateStatusPanels()
		{
			// The first panel springs to take whatever width is left, so the three fixed
			// coordinate panels added after it keep their size.
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel = this._statusBar.Panels.Add(Infragistics.Win.UltraWinStatusBar.PanelStyle.Control);
			ultraStatusPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			this._status = ultraStatusPanel;
			// Each coordinate panel is fixed at 80 wide; the order of the Add calls sets the order
			// of X, Y and Z in the bar.
			ultraStatusPanel = this._statusBar.Panels.Add(Infragistics.Win.UltraWinStatusBar.PanelStyle.Control);
			ultraStatusPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
			ultraStatusPanel.Width = 80;
			this._statusCoordX = ultraStatusPanel;
			ultraStatusPanel = this._statusBar.Panels.Add(Infragistics.Win.UltraWinStatusBar.PanelStyle.Control);
			ultraStatusPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
			ultraStatusPanel.Width = 80;
			this._statusCoordY = ultraStatusPanel;
			ultraStatusPanel = this._statusBar.Panels.Add(Infragistics.Win.UltraWinStatusBar.PanelStyle.Control);
			ultraStatusPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
			ultraStatusPanel.Width = 80;
			this._statusCoordZ = ultraStatusPanel;
		}

		/// <summary>
		/// Sets tab width, caption trimming and splitter look for the tabbed MDI manager and turns
		/// the manager on or off to match the TabbedMDI state button.
		/// </summary>
		private void InitTabbedMdi()
		{
			// Captions wider than 150 are cut with an ellipsis by the trimming set on the next
			// line.
			this._tabbedMdiManager.TabGroupSettings.MaxTabWidth = 150;
			this._tabbedMdiManager.TabSettings.TabAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this._tabbedMdiManager.SplitterBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this._tabbedMdiManager.SplitterWidth = 3;
			// If the TabbedMDI tool is not a state button the cast gives null and the manager's
			// Enabled value is left as it was.
			Infragistics.Win.UltraWinToolbars.ToolBase toolBase = this.utmMDIParentManagerBasis.Tools["TabbedMDI"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
			if (toolBase != null)
			{
				_tabbedMdiManager.Enabled = ((Infragistics.Win.UltraWinToolbars.StateButtonTool)toolBase).Checked;
			}
		}

		
		/// <summary>
		/// Applies enabled and visible to a tool and, for popup menus, recursively to every tool
		/// inside them. Tools whose instance visibility is False are left untouched when keepHidden
		/// is true, and tools whose key is in alwaysEnabledKeys are forced enabled instead.
		/// </summary>
		private void SetToolState(Infragistics.Win.UltraWinToolbars.ToolBase tool, bool keepHidden, bool enabled, bool visible, bool includeMenus, ArrayList alwaysEnabledKeys)
		{
			try
			{
				// Keys are compared by their ToString text against tool.Key; a null list skips
				// this check.
				if (alwaysEnabledKeys != null)
				{
					for (int i = 0; i < alwaysEnabledKeys.Count; i++)
					{
						if (tool.Key == alwaysEnabledKeys[i].ToString())
						{
							tool.SharedProps.Enabled = true;
							// Returning here leaves the tool's visibility unchanged and, for a
							// popup menu, does not visit its child tools.
							return;
						}
					}
				}
				// Popup menus follow their own rule for the menu itself but always pass the
				// settings on to their children.
				if (tool is Infragistics.Win.UltraWinToolbars.PopupMenuTool)
				{
					// With includeMenus false the menu itself is always set, even when hidden and
					// keepHidden is true; with includeMenus true it is set unless it is hidden and
					// keepHidden is true.
					bool setMenuItself = !includeMenus;
					if (!setMenuItself)
					{
						bool isHidden = tool.InstanceProps.Visible == Infragistics.Win.DefaultableBoolean.False;
						// Only instance visibility False counts as hidden, so a menu with Default
						// visibility is still changed.
						setMenuItself = !(isHidden & keepHidden);
					}
					if (setMenuItself)
					{
						tool.SharedProps.Enabled = enabled;
						tool.InstanceProps.Visible = (visible ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False);
					}
					Infragistics.Win.UltraWinToolbars.ToolEnumerator toolEnumerator = ((Infragistics.Win.UltraWinToolbars.PopupMenuTool)tool).Tools.GetEnumerator();
					try
					{
						while (toolEnumerator.MoveNext())
						{
							Infragistics.Win.UltraWinToolbars.ToolBase current = toolEnumerator.Current;
							// Each child call has its own try block, so an exception on one child
							// is reported and the remaining children are still processed.
							this.SetToolState(current, keepHidden, enabled, visible, includeMenus, alwaysEnabledKeys);
						}
					}
					finally
					{
						IDisposable disposable = toolEnumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
				else if (!(tool.InstanceProps.Visible == Infragistics.Win.DefaultableBoolean.False & keepHidden))
				{
					// Plain tools are set only when they are not both hidden and protected by
					// keepHidden.
					tool.SharedProps.Enabled = enabled;
					tool.InstanceProps.Visible = (visible ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False);
				}
			}
			catch (Exception ex)
			{
				// Any exception is shown to the user as a message box and not passed to the
				// caller.
				MessageBox.Show(ex.Message);
			}
		}
	}
}
