using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.ZenlaFen.DocMan;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Shared;
using Brivelin.CyCore.Styles;
using Brivelin.CyCore.Symbolics;
using Brivelin.CyCore.Symbolics.Units;
using Brivelin.CyCore.Undo;
using Brivelin.CyCore.UserInteractions.MouseInput;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Dialogs;
using Brivelin.CyGUI.Wrapper;
using Brivelin.CyGUI.Wrapper.Managing;
using Brivelin.CyGUI.Wrapper.Providing;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.CyCore.ApplicationObjectGraphics;
using Brivelin.CyCore.ApplicationObjectGraphics.Holder;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;

namespace Brivelin.ZenlaFen
{
	/// <summary>
	/// Zusammenfassung für CyMDIParent.
	/// </summary>
	public partial class MDIParent : Form, IMDIParent
	{
		/// <summary>
		/// Liefert das Tab und die RibbonGroup mit den angegebenen Ids und legt sie bei Bedarf an.
		/// </summary>
		/// <param name="tab">Das gefundene oder neu angelegte Tab.</param>
		/// <param name="group">Die gefundene oder neu angelegte RibbonGroup.</param>
		/// <param name="tabId">Id vom Tab.</param>
		/// <param name="groupId">Id der RibbonGroup.</param>
		private void GetOrCreateRibbonTabAndGroup(out RibbonTab tab, out RibbonGroup group, string tabId, string groupId)
		{
			// Both branches read the tab back from the collection, so the out parameter always
			// refers to the instance held by the ribbon.
			if (!utmMDIParentManagerBasis.Ribbon.Tabs.Exists(tabId))
			{
				tab = new RibbonTab(tabId);
				utmMDIParentManagerBasis.Ribbon.Tabs.Add(tab);
			}
			tab = utmMDIParentManagerBasis.Ribbon.Tabs[tabId];

			if (!tab.Groups.Exists(groupId))
			{
				group = new RibbonGroup(groupId);
				tab.Groups.Add(group);
			}
			group = tab.Groups[groupId];
		}

		/// <summary>
		///	Fügt dem UltraToolbarManager das Tab mit seinen RibbonGroups hinzu.
		/// </summary>
		/// <param name="RibbonTabData">Zu Tab gehörige Metadaten.</param>
		public void AddRibbonTabWithExistingTools(RibbonTabData ribbonTabData)
		{
			RibbonTab tab;
			// The caption is set only when the tab is created. An existing tab keeps its caption,
			// and existing groups keep theirs too.
			if (!utmMDIParentManagerBasis.Ribbon.Tabs.Exists(ribbonTabData.RibbonId))
			{
				tab = new RibbonTab(ribbonTabData.RibbonId);
				tab.Caption = ribbonTabData.RibbonText;
				utmMDIParentManagerBasis.Ribbon.Tabs.Add(tab);
			}
			tab = utmMDIParentManagerBasis.Ribbon.Tabs[ribbonTabData.RibbonId];

			foreach (RibbonGroupData groupData in ribbonTabData.Groups)
			{
				RibbonGroup group = null;
				if (!tab.Groups.Exists(groupData.GroupId))
				{
					group = new RibbonGroup(groupData.GroupId);
					group.Caption = groupData.GroupText;
					tab.Groups.Add(group);
				}
				else
				{
					group = tab.Groups[groupData.GroupId];
				}

				foreach (MenuEntry menuEntry in groupData.MenuEntries)
				{
					// Menu entries are expected to already exist in utmMDIParentManagerBasis.Tools under their EntryID
					// string.
					var toolname = menuEntry.EntryID.ToString();
					group.Tools.Add(utmMDIParentManagerBasis.Tools[toolname]);
				}

				foreach (ToolsData toolsData in groupData.ToolsDataList)
				{
					var toolName = toolsData.ToolID.ToString();

					// A missing tool is created through buildPopupSubToolbar and then fetched by key like an
					// existing one.
					if (!utmMDIParentManagerBasis.Tools.Exists(toolName))
					{
						bool isInstance = false;
						buildPopupSubToolbar(ref isInstance, ribbonTabData.ToolsImageList, toolsData, default(ApplicationRibbonTabs), null);
					}

					group.Tools.Add(utmMDIParentManagerBasis.Tools[toolName]);
				}

				// m_ribbonDescriptorIds holds each group data only once, even when a tab is added repeatedly.
				if (!m_ribbonDescriptorIds.Contains(groupData))
				{
					m_ribbonDescriptorIds.Add(groupData);
				}
			}
		}

		/// <summary>
		/// Entfernt eine Menu aus der Menubar.
		/// </summary>
		/// <param name="menuID">ID des Menu</param>
		public void PlugInMenubarRemoveMenu(Guid menuID)
		{
			if (Guid.Empty == menuID)
			{
				throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
			}
			string itemName = menuID.ToString();
			// Removing from m_MenuAllData inside the foreach is followed at once by return, so the enumerator
			// is never advanced after the change. Unknown menu IDs are ignored.
			foreach (MenuData data in m_MenuAllData)
			{
				if (itemName == data.tool.Key)
				{
					// The tool is removed from _plugInMenuBar's tools and also from the manager's Tools
					// collection.
					_plugInMenuBar.Tools.Remove(data.tool);
					utmMDIParentManagerBasis.Tools.Remove(data.tool);
					m_MenuAllData.Remove(data);
					return;
				}
			}
		}

		/// <summary>
		/// Fügt der Menubar neue Menueinträge hinzu.
		/// </summary>
		/// <param name="menuID">ID des Menus.</param>
		/// <param name="entryImages">Images der neuen Einträge.</param>
		/// <param name="menuEntryList">Neue Menueinträge.</param>
		public void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList)
		{
			if (Guid.Empty == menuID)
			{
				throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
			}
			if (null == entryImages)
			{
				throw new BaseArgumentNullException("entryImages");
			}
			if (null == menuEntryList)
			{
				throw new BaseArgumentNullException("menuEntryList");
			}

			MenuData data = null;
			// The first entry whose menuID matches is used. An unknown menu ID, or a tool that is
			// not a PopupMenuTool, adds nothing.
			foreach (MenuData menuData in m_MenuAllData)
			{
				if (menuID == menuData.menuID)
				{
					data = menuData;
					break;
				}
			}

			if (null != data)
			{
				var tool = data.tool as PopupMenuTool;
				if (null == tool)
				{
					return;
				}

				foreach (MenuEntry entry in menuEntryList)
				{
					// A null result means no tool was created for the entry, and that entry is
					// skipped.
					var itool = createTool(entry, entryImages, data.toolMenuEntryMap);
					if (null != itool)
					{
						tool.Tools.AddTool(itool.Key);
						// AddTool works by key, so the new instance is looked up again.
						// IsFirstInGroup is an instance property and must be set on that instance.
						ToolBase addedTool = tool.Tools[itool.Key];
						if (null != addedTool && null != addedTool.InstanceProps)
						{
							addedTool.InstanceProps.IsFirstInGroup = entry.FirstInGroup;
						}
					}
				}
			}
		}

		/// <summary>
		/// Entfernt einen Menueintrag.
		/// </summary>
		/// <param name="menuID">ID des Menus.</param>
		/// <param name="menuEntryID">ID des Eintrags.</param>
		public void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID)
		{
			if (Guid.Empty == menuID)
			{
				throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
			}
			if (Guid.Empty == menuEntryID)
			{
				throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
			}
			string itemName = menuID.ToString();
			foreach (MenuData data in m_MenuAllData)
			{
				if (itemName == data.tool.Key)
				{
					string entryKey = menuEntryID.ToString();
					foreach (KeyValuePair<ToolBase, MenuEntry> pair in data.toolMenuEntryMap)
					{
						ToolBase itool = pair.Key;
						if (itool.Key == entryKey)
						{
							var owningMenu = itool.Owner as PopupMenuTool;
							if (null != owningMenu)
							{
								// The instance is taken out of its owning popup before the tool is
								// removed from the manager.
								owningMenu.Tools.Remove(itool);
							}
							utmMDIParentManagerBasis.Tools.Remove(itool);
							// The map is changed inside the foreach, and the method returns
							// straight after, so enumeration does not continue.
							data.toolMenuEntryMap.Remove(pair);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Aktiviert oder deaktiviert einen Menueintrag.
		/// </summary>
		/// <param name="menuID">ID des Menus.</param>
		/// <param name="menuEntryID">ID des Eintrags.</param>
		/// <param name="enable">Flag das den Eintrag aktivert/deaktiviert.</param>
		public void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable)
		{
			if (Guid.Empty == menuID)
			{
				throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
			}
			if (Guid.Empty == menuEntryID)
			{
				throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
			}
			string itemName = menuID.ToString();
			foreach (MenuData data in m_MenuAllData)
			{
				if (itemName == data.tool.Key)
				{
					string entryKey = menuEntryID.ToString();
					foreach (KeyValuePair<ToolBase, MenuEntry> pair in data.toolMenuEntryMap)
					{
						ToolBase itool = pair.Key;
						if (itool.Key == entryKey)
						{
							// SharedProps affects every instance of the tool, not only the one in
							// this menu.
							itool.SharedProps.Enabled = enable;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fügt der Taskbar einen neuen Menü-Eintrag hinzu.
		/// </summary>
		/// <param name="entryGuid">Neue eindeutige Id.</param>
		/// <param name="entryText">Titel vom Eintrag.</param>
		/// <param name="entryImage">Image vom Eintrag.</param>
		public void TaskbarAddEntry(Guid entryGuid, String entryText, Image entryImage)
		{
		}

		/// <summary>
		/// Entfernt einen Taskbar-Eintrag.
		/// </summary>
		/// <param name="entryGuid">Eindeutige Id.</param>
		public void TaskbarRemoveEntry(Guid entryGuid)
		{
		}

		/// <summary>
		/// Erzeugt eine neue 2d, oder 3d-Ansicht.
		/// </summary>
		/// <param name="document">Eine Document-Instanz.</param>
		/// <param name="viewMan">Eine ViewMan-Instanz.</param>
		/// <param name="fullscreen">Flag das angibt ob die Ansicht im Vollbildmodus angezeigt werden soll.</param>
		/// <returns>IView-Instanz, null wenn keine View erzeugt werden kann.</returns>
		public IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, bool fullscreen)
		{
			if (null == document || null == viewMan)
			{
				return null;
			}

			// Only a ViewManFrontView may arrive without an active foil. Every other view manager
			// returns null here, before any view is created.
			if (null == activeFoil && !(viewMan is ViewManFrontView))
			{
				return null;
			}

			MDIChild view = null;
			BView viewFoil = null;

			var viewMan2D = viewMan as ViewMan2D;

			if (null != viewMan2D)
			{
				view = new View2D(this, document, viewMan2D);
				var vpList = new BasePropertiesCollList(null, 1); // View2D

				var vp = new View2DProperties(viewMan2D is ViewManSection);
				vp.ObjectName = view.GetViewTitle();
				vp.Scale = viewMan2D.Scale;
				// A flag is true only when its bit is set. For example,
				// Exact3DObjects|Contour3DObjects gives true, true, false for the three
				// properties.
				vp.Exact3DObjects = (RepresentationFlags.Exact3DObjects == (viewMan2D.RepresentationFlags &
																			RepresentationFlags.Exact3DObjects));
				vp.Contour3DObjects = (RepresentationFlags.Contour3DObjects == (viewMan2D.RepresentationFlags &
																				RepresentationFlags.Contour3DObjects));
				vp.SectionHiddenLine = (RepresentationFlags.SectionHiddenLine == (viewMan2D.RepresentationFlags &
																				  RepresentationFlags.SectionHiddenLine));

				var sViewMan = viewMan2D as ViewManSection;
				if (null != sViewMan)
				{
					vp.SectionView = true;

					vp.ClipLineProps = sViewMan.ClipLineProps;
					vp.ClipFillProps = sViewMan.ClipDefaultFillProps;
				}

				vpList.Add(vp);

				// A 2D view with no active foil falls back to the view foil of its own ViewMap.
				if (null == activeFoil)
				{
					activeFoil = viewMan2D.ViewMap.ViewFoil;
				}

				viewFoil = new BView2D(view, document, view.ViewName,
									   new WorkingPlane(activeFoil.WorkingPlane), vpList);
			}

			if (viewMan is ViewMan3D)
			{
				if (fullscreen)
				{
					view = new View3DFullscreen(this, document, viewMan as ViewMan3D);
				}
				else
				{
					view = new View3D(this, document, viewMan as ViewMan3D);
				}
				var vpList = new BasePropertiesCollList(null, 3); // View 3D

				var vp3D = new View3DProperties();
				vp3D.ObjectName = view.GetViewTitle();

				vpList.Add(vp3D);
				vpList.Add(Brivelin.CyCore.Application.VisuSettings.View);
				vpList.Add(Brivelin.CyCore.Application.VisuSettings.Snap3d);
				vpList.Add(Brivelin.CyCore.Application.VisuSettings.SunAndMoon);
				vpList.Add(Brivelin.CyCore.Application.VisuSettings.Raytrace);
				vpList.Add(Brivelin.CyCore.Application.VisuSettings.Walkthrough);

				viewFoil = new BView3D(view, document, view.ViewName,
									   new WorkingPlane(activeFoil.WorkingPlane), vpList);
			}

			// A view manager that is neither ViewMan2D nor ViewMan3D yields null, and nothing is
			// registered with the document.
			if (null == view)
			{
				return null;
			}

			// ActiveFoil and ViewFoil are set on the ViewMap before InsertAllObjects runs and
			// before the document receives the view manager, view and foil.
			view.ViewMap.ActiveFoil = activeFoil;
			view.ViewMap.ViewFoil = viewFoil;

			viewMan.InsertAllObjects();

			document.AddViewMan(viewMan);
			document.Views.Add(view);

			document.AddFoil(viewFoil, true);

			if (fullscreen)
			{
				// The fullscreen view copies its viewpoint, renderer colours, display mode, lights
				// and projection from the active 3D child. If the active child is not a View3D,
				// the new view keeps its own settings.
				var view3D = ActiveMdiChild as View3D;
				if (null != view3D)
				{
					var viewMap3D = view3D.ViewMap as ViewMap3D;
					if (null != viewMap3D)
					{
						var viewMan3D = view.ViewMap as ViewMap3D;
						if (null != viewMan3D)
						{
							BViewPoint vp = viewMap3D.ExtractViewPoint();
							viewMan3D.SetViewpoint(vp);

							viewMan3D.Renderer.BackgroundColor = viewMap3D.Renderer.BackgroundColor;
							viewMan3D.Renderer.BackgroundImage = viewMap3D.Renderer.BackgroundImage;
							viewMan3D.Renderer.BackgroundMode = viewMap3D.Renderer.BackgroundMode;
							viewMan3D.Renderer.TopColor = viewMap3D.Renderer.TopColor;
							viewMan3D.Renderer.HighColor = viewMap3D.Renderer.HighColor;
							viewMan3D.Renderer.LowColor = viewMap3D.Renderer.LowColor;
							viewMan3D.Renderer.BottomColor = viewMap3D.Renderer.BottomColor;
							viewMan3D.Renderer.DisplayMode = viewMap3D.Renderer.DisplayMode;

							viewMan3D.InternalLightsOn = viewMap3D.InternalLightsOn;
							viewMan3D.IsOrtho = viewMap3D.IsOrtho;
						}
					}
				}

				// If no screen is found, the primary screen is used. The view then covers the full
				// bounds of that screen.
				Screen screen = Screen.FromRectangle(ClientRectangle);
				if (null == screen)
				{
					screen = Screen.PrimaryScreen;
				}

				Rectangle rect = screen.Bounds;

				view.Location = new Point(rect.Left, rect.Top);
				view.Size = new Size(rect.Width, rect.Height);
				// ShowDialog blocks, so in fullscreen mode CreateView returns only after the view
				// has been closed. The non-fullscreen branch returns at once.
				view.ShowDialog();
			}
			else
			{
				view.Show();
			}

			return view;
		}

		/// <summary>
		/// Method to recreate a View after cycvi file loading
		/// </summary>
		/// <param name="document">Document instance</param>
		/// <param name="viewMan">ViewMan instance</param>
		/// <param name="viewGuid">Id of the view</param>
		/// <param name="formProps">recently set form props added from the container</param>
		/// <param name="activeFoilGuid">Id of an active foil. Is needed when this foil does not exists in child views</param>
		/// <param name="viewFoil">recently view foil where the viewTool info is extracted</param>
		/// <returns></returns>
		public IView RecreateView(Document document, ViewMan viewMan, Guid viewGuid, CyFormProps formProps,
								  Guid activeFoilGuid, BView viewFoil)
		{
			if (null == document || null == viewMan || null == viewFoil)
			{
				return null;
			}

			MDIChild loadedView = null;

			var viewMan2D = viewMan as ViewMan2D;
			if (null != viewMan2D)
			{
				loadedView = new View2D(this, document, viewMan2D, viewGuid, formProps);
			}

			if (viewMan is ViewMan3D)
			{
				loadedView = new View3D(this, document, viewMan as ViewMan3D, viewGuid, formProps);
			}

			if (null != loadedView)
			{
				// If the stored active foil is not found, the first selectable foil in the
				// document group is used instead. When no foil is selectable, ActiveFoil stays
				// null.
				var activeFoil = document.FindBaseObjectByGuid(activeFoilGuid) as BFoil;
				if (null == activeFoil)
				{
					foreach (IBaseObject bo in document.DocumentGroup.BaseObjectList)
					{
						var foil = bo as BFoil;
						if (null != foil && foil.IsSelectable)
						{
							activeFoil = foil;
							break;
						}
					}
				}

				loadedView.ViewMap.ActiveFoil = activeFoil;
				loadedView.ViewMap.ViewFoil = viewFoil;

				// Unlike CreateView, this neither calls InsertAllObjects nor adds the view manager
				// or foil to the document. Only the view is added.
				document.Views.Add(loadedView);

				// With no form props the view is always shown. A view stored as invisible is
				// recreated without being shown.
				if (formProps != null)
				{
					if (formProps.Visible)
					{
						loadedView.Show();
					}
					else
					{
						loadedView.FormProps.OnInvisibleRecreation();
					}
				}
				else
				{
					loadedView.Show();
				}
			}

			return loadedView;
		}

		/// <summary>
		/// Schließt eine 2d, oder 3d-Ansicht.
		/// </summary>
		/// <param name="view">IView-Instanz.</param>
		public void CloseView(IView view)
		{
			// Views are matched by reference, and every matching child is closed.
			foreach (Form child in MdiChildren)
			{
				if (child == view)
				{
					child.Close();
				}
			}
		}

		/// <summary>
		/// Fügt der Hauptform eine neue View hinzu.
		/// </summary>
		/// <param name="childView">CyBaseChild-Instanz.</param>
		public void AddCustomView(CyBaseChild childView)
		{
			// A view that is already known is made visible and brought to front rather than added
			// twice.
			foreach (CyBaseChild view in m_customViews)
			{
				if (view == childView)
				{
					view.Visible = true;
					view.BringToFront();
					return;
				}
			}

			m_customViews.Add(childView);
			childView.Show();
		}

		/// <summary>
		/// Entfernt eine CustomView um 2d, oder 3d-Ansicht.
		/// </summary>
		/// <param name="childView">CyBaseChild-Instanz.</param>
		public void RemoveCustomView(CyBaseChild childView)
		{
			// The view is closed but stays in m_customViews.
			foreach (CyBaseChild view in m_customViews)
			{
				if (view == childView)
				{
					view.Close();
					return;
				}
			}
		}

		/// <summary>
		/// Fügt der UndoListBox einen neuen Text hinzu.
		/// </summary>
		/// <param name="undoText">Der neue Text.</param>
		public void AddToUndoListBox(string undoText)
		{
			// A null text adds no item but still enables the button. New texts go on top, at index
			// 0.
			if (undoText != null)
			{
				_listBox1.Items.Insert(0, undoText);
			}

			EnableUndoButton(true);
		}

		/// <summary>
		/// Fügt der RedoListBox einen neuen Text hinzu.
		/// </summary>
		/// <param name="undoText">Der neue Text.</param>
		public void AddToRedoListBox(string redoText)
		{
			if (redoText != null)
			{
				_listBox2.Items.Insert(0, redoText);
			}

			EnableRedoButton(true);
		}

		/// <summary>
		/// Entfernt neue Einträge der UndoListBox.
		/// </summary>
		/// <param name="index">Der Index zu löschenden Eintrages (0-basiert).</param>
		public void RemoveFromUndoListBox(int index)
		{
			// A negative index removes nothing. The button is disabled only when the list is
			// empty.
			if (0 <= index)
			{
				_listBox1.Items.RemoveAt(index);
			}

			if (0 == _listBox1.Items.Count)
			{
				EnableUndoButton(false);
			}
		}

		/// <summary>
		/// Entfernt neue Einträge der RedoListBox.
		/// </summary>
		/// <param name="index">Der Index zu löschenden Eintrages (0-basiert).</param>
		public void RemoveFromRedoListBox(int index)
		{
			if (0 <= index)
			{
				_listBox2.Items.RemoveAt(index);
			}

			if (0 == _listBox2.Items.Count)
			{
				EnableRedoButton(false);
			}
		}

		/// <summary>
		/// Method to trigger to clear the UndoListBox.
		/// </summary>
		public void ClearUndoListBox()
		{
			_listBox1.Items.Clear();
			EnableUndoButton(false);
		}

		/// <summary>
		/// Method to trigger to clear the RedoListBox.
		/// </summary>
		public void ClearRedoListBox()
		{
			_listBox2.Items.Clear();
			EnableRedoButton(false);
		}

		/// <summary>
		/// Method to trigger to enable / disable the UndoButton.
		/// </summary>
		/// <param name="enabled">flag ob aktive</param>
		public void EnableUndoButton(bool enabled)
		{
			utmMDIParentManagerBasis.Tools["undo"].SharedProps.Enabled = enabled;
		}

		/// <summary>
		///  Method to trigger to enable / disable the RedoButton.
		/// </summary>
		/// <param name="enabled">flag ob aktive</param>
		public void EnableRedoButton(bool enabled)
		{
			utmMDIParentManagerBasis.Tools["redo"].SharedProps.Enabled = enabled;
		}

		/// <summary>
		/// Method to trigger to unpin the DockManager.
		/// </summary>
		public void UnPinDockManager()
		{
			// Only the first dock area is unpinned, and it must be a DockableGroupPane or the cast
			// throws.
			foreach (DockableControlPane pane in ((DockableGroupPane) _dockManager.DockAreas[0]).Panes)
			{
				pane.Pinned = false;
			}
		}

		/// <summary>
		/// Methode für die Initialisierung der benötigten Loader/Writer.
		/// </summary>
		private void InitializeLoadersAndWriters()
		{
			// The parent is made known to the application before any loader or writer is
			// registered.
			Brivelin.CyCore.Application.MDIParent = this;
			IORegister ioRegisterCyc = IOManager.IORegistry[CyFileType.Cyc];
			ioRegisterCyc.Loaders.Add(new DocumentLoader());
			ioRegisterCyc.Writers.Add(new DocumentWriter());
			// The sample projects (the start dialog's) are documents, read by the document loader.
			IOManager.IORegistry[CyFileType.Project].Loaders.Add(new DocumentLoader());

			IORegister ioRegisterCyy = IOManager.IORegistry[CyFileType.Cyy];
			ioRegisterCyy.Loaders.Add(new SymbolLoader());
			ioRegisterCyy.Writers.Add(new SymbolWriter());

			IOManager.IORegistry[CyFileType.CyReport].Writers.Add(new ReportWriter(new ReportData(), false));
			IOManager.IORegistry[CyFileType.CyReportTemplate].Loaders.Add(new ReportTemplateLoader());

			IORegister ioRegisterCyF = IOManager.IORegistry[CyFileType.Cy3DLibrary];
			ioRegisterCyF.Loaders.Add(new Cy3DLibrary.Loader());
			ioRegisterCyF.Writers.Add(new Cy3DLibrary.Writer());

			AECManager.Initialize();
			// Handlers are attached after AECManager.Initialize.
			Brivelin.CyCore.Application.DocManager.DocumentLoaded += new DocumentEventHandler(DocumentOpened);
			Brivelin.CyCore.Application.DocManager.DocumentWritten += new DocumentEventHandler(DocumentSaved);
		}

		/// <summary>
		/// Methode für die Initialisierung vom Language-Menu.
		/// </summary>
		private void InitializeLanguagesMenu()
		{
			// CheckedChanged events are off while buttons are built, so that setting Checked on
			// the current language does not raise the handler. The finally block turns them back
			// on even after an error.
			utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.CheckedChanged, false);
			try
			{
				var tool = utmMDIParentManagerBasis.Tools["Language"] as PopupMenuTool;

				if (null != tool)
				{
					// If no language is stored, the value defaults to "de-DE".
					var currentLang = RegistryAccess.GetStringRegistryValue("Language", "de-DE");

					// Create list of supported languages
					CultureInfo[] supportedLangs = CultureInfo.GetCultures(CultureTypes.SpecificCultures);

					// Get existing language-directories
					var directories = new List<string>(Directory.GetDirectories(
						Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath)));
					for (int i = 0; i < directories.Count; i++)
					{
						// Only the last path segment is kept, e.g. "C:\App\en-US" becomes "en-US".
						directories[i] = Path.GetFileName(directories[i]);
					}

					// de-DE is always offered, even without a resource directory.
					if (!directories.Contains("de-DE"))
					{
						directories.Insert(0, "de-DE");
					}

					// Cultures form the outer loop, so menu order follows GetCultures rather than
					// directory order. The break keeps each culture to one button.
					for (int i = 0; i < supportedLangs.Length; i++)
					{
						foreach (string directory in directories)
						{
							if (Path.GetFileName(directory) == supportedLangs[i].Name)
							{
								var lButton = new StateButtonTool(supportedLangs[i].Name);
								lButton.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
								lButton.SharedProps.Caption = supportedLangs[i].DisplayName;
								utmMDIParentManagerBasis.Tools.Add(lButton);
								tool.Tools.Add(lButton);

								if (supportedLangs[i].Name == currentLang)
								{
									// Tag holds the key of the checked language button.
									tool.Tag = lButton.Key;
									lButton.Checked = true;
								}
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, "InitializeLanguagesMenu", ex.Message, LoggingType.Error);
			}
			finally
			{
				utmMDIParentManagerBasis.EventManager.SetEnabled(ToolbarEventIds.CheckedChanged, true);
			}
		}

		/// <summary>
		/// Wartet auf der Pipe auf übergebene Pfade und meldet sie per Nachricht an die Hauptform.
		/// </summary>
		private void ListenOnPipe()
		{
			try
			{
				// The inbound pipe blocks while waiting and uses a 4096 buffer.
				backgroundPipe_ =
					new ManagedPipe("BrivelinCyViewerTransfer", ManagedPipe.ManagedPipeType.Inbound,
									ManagedPipe.BlockingMode.Wait, 4096);
				backgroundPipe_.Open();
				while (true)
				{
					backgroundPipe_.WaitForClientToConnect();
					string s = backgroundPipe_.Receive();

					if (null != s)
					{
						// The path is stored in m_backgroundData. The posted message, with wParam 1, tells the
						// UI thread to read it.
						m_backgroundData = s;
						Invoke(new MethodInvoker(
								   () =>
								   {
									   User32Api.PostMessage(Handle, m_ribbonDescriptorID, 1, 0);
								   }));
					}

					// The client is disconnected after each message so the next one can connect.
					backgroundPipe_.DisconnectClient();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Startet den Hintergrund-Thread, der auf der Pipe wartet.
		/// </summary>
		private void StartPipeListener()
		{
			try
			{
				backgroundSender_ = new Thread(ListenOnPipe);
				// A background thread does not keep the process alive after the main window
				// closes.
				backgroundSender_.IsBackground = true;
				backgroundSender_.Start();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Setzt Icon, Titel und Hintergrundbilder aus den Versions-Ressourcen.
		/// </summary>
		private void InitializeVersionResources()
		{
			Icon = VersionResources.AppIcon;
			Text = VersionResources.Caption;
			BackgroundImage = VersionResources.Background;

			if (null != VersionResources.ApplicationMenuButtonImage)
			{
				utmMDIParentManagerBasis.Ribbon.ApplicationMenuButtonImage = VersionResources.ApplicationMenuButtonImage;
			}
		}

		/// <summary>
		/// Aktive Aktion abbrechen, ESC-Button wurde gedrückt.
		/// </summary>
		private void AbortActiveTools()
		{
			try
			{
				var child = ActiveMdiChild as MDIChild;
				if (null != child)
				{
					child.Document.ToolStack.AbortAllTools();
				}
			}
			catch (Exception ex)
			{
				// Errors while aborting are shown to the user and not rethrown.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Führt den Standard-Rechtsklick-Handler eines Tools aus.
		/// </summary>
		/// <param name="tool">Das Tool.</param>
		/// <param name="categoryPlugIn">Die Kategorie mit dem PlugIn des Tools.</param>
		private void InvokeDefaultRightClickHandler(ToolsData tool, CategoryToolsData categoryPlugIn)
		{
			if (null == tool)
			{
				throw new BaseArgumentNullException("tool");
			}

			try
			{
				// Exceptions from the plug-in handler are caught, shown and logged, so they do not
				// leave this method.
				tool.DefaultRightClickHandler();
			}
			catch (Exception ex)
			{
				// The plug-in name falls back to strUnknown when no category plug-in or name is
				// given. The message format receives the name, the exception message and the stack
				// trace as arguments 0 to 2.
				string plugInName = ResourceHelper.GetString("strUnknown");
				if (null != categoryPlugIn && null != categoryPlugIn.CategoryPlugIn &&
					null != categoryPlugIn.CategoryPlugIn.Name)
				{
					plugInName = categoryPlugIn.CategoryPlugIn.Name;
				}
				string title = ResourceHelper.GetString("strPlugInExceptionTitle");
				string msg = string.Format(ResourceHelper.GetString("strPlugInExceptionMsg"), plugInName,
										   ex.Message, ex.StackTrace);
				MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logging.Log(this, msg, LoggingType.Error);
			}
		}

		/// <summary>
		/// Ruft den Klick- oder Rechtsklick-Handler eines Tools auf.
		/// </summary>
		/// <param name="clickHandler">Der Handler.</param>
		/// <param name="civView">Die aktive Ansicht.</param>
		/// <param name="toolguid">Id des Tools.</param>
		/// <param name="categoryPlugIn">Die Kategorie mit dem PlugIn des Tools.</param>
		/// <param name="tool">Das Tool.</param>
		private void InvokeToolClickHandler(object clickHandler, IView civView, Guid toolguid, CategoryToolsData categoryPlugIn,
						ToolsData tool)
		{
			if (null == clickHandler)
			{
				throw new BaseArgumentNullException("clickHandler");
			}

			// m_lastPlugInToolId holds the tool id before the handler runs, and it is kept even if the handler
			// throws.
			m_lastPlugInToolId = toolguid.ToString();
			try
			{
				// Only a left-click handler gets EnsureObjectVisibility first. Handlers of any
				// other type are silently ignored.
				if (clickHandler is Brivelin.CyCore.PlugIn.ToolClickEventHandler)
				{
					if (null != tool)
					{
						tool.EnsureObjectVisibility(civView);
					}
					(clickHandler as Brivelin.CyCore.PlugIn.ToolClickEventHandler)(civView, toolguid);
				}
				else if (clickHandler is ToolRightClickEventHandler)
				{
					(clickHandler as ToolRightClickEventHandler)(civView, toolguid);
				}
			}
			catch (Exception ex)
			{
				string plugInName = ResourceHelper.GetString("strUnknown");
				if (null != categoryPlugIn && null != categoryPlugIn.CategoryPlugIn &&
					null != categoryPlugIn.CategoryPlugIn.Name)
				{
					plugInName = categoryPlugIn.CategoryPlugIn.Name;
				}
				string title = ResourceHelper.GetString("strPlugInExceptionTitle");
				string msg = string.Format(ResourceHelper.GetString("strPlugInExceptionMsg"), plugInName,
										   ex.Message, ex.StackTrace);
				MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logging.Log(this, msg, LoggingType.Error);
			}
		}
	}
}
