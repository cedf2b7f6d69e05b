/*
 * Routes each click on a toolbar, ribbon or menu tool of the main MDI window to its action by
 * switching on the tool's key and the mouse button. A left click usually runs the command, and a
 * right click usually opens a related settings dialog or does nothing. Most commands act on the
 * active MDI child as an IView and on its Document, and the 3D commands also need a View3D whose
 * ViewMap is a ViewMap3D. Tool families such as guides, measuring, measurements and text first
 * show their "how" sub-tools and collect them in tempModeTools. They then jump with goto case to
 * the checked sub-tool, passing the shared field sHowPrefix on to the Guides and Measures helpers.
 * Keys without a case go through a chain of other handlers, and a click that reaches the end of
 * the method on a tool that is not a popup is handed to HandleGUIChecked.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Editing;
using Brivelin.CyCore.Editing.Populate;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Measuring;
using Brivelin.CyCore.Sections;
using Brivelin.CyCore.Print;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.MultiCopy;
using Brivelin.CyCore.Tools.POV;
using Brivelin.CyCore.Types;
using Brivelin.CyCore.Utils;
using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC;
using Brivelin.Cy3DLibrary.Graphics3D;
using Brivelin.ZenlaFen;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;

namespace Brivelin.ZenlaFen
{
public partial class MDIParent : System.Windows.Forms.Form, Brivelin.CyCore.IMDIParent
{
#region Private Methods

/// <summary>
/// Dispatches one tool click and returns nothing; all results are side effects on the active view,
/// its document, the application settings or the toolbar manager. Most cases leave with break,
/// which falls through to the HandleGUIChecked call after the switch. A few paths use return and
/// skip that call: the default handler chain, ToolStackMenu clicks, and MultiCopySelection with no
/// first selected object.
/// </summary>
private void HandleToolClick(
	Infragistics.Win.UltraWinToolbars.ToolBase clickedTool,
	System.Windows.Forms.MouseButtons mouseButton)
{
	// item is the same reference as clickedTool under a second name. Later cases cast it to
	// StateButtonTool or PopupMenuTool and read its OwningMenu, so a change to one name affects
	// both.
	ToolBase item = clickedTool;
	// The as-cast gives null when no MDI child is open or when the active child is not an IView.
	// Most cases test view or document for null and break, so with no open drawing those clicks
	// only reach HandleGUIChecked.
	Brivelin.CyCore.IView view = ActiveMdiChild as Brivelin.CyCore.IView;
	// document is null whenever view is null. A non-null view can still report a null Document,
	// which is why many editing cases test document rather than view.
	Brivelin.CyCore.Document document = view != null ? view.Document : null;
	string key = clickedTool.Key;

	// Several cases jump to others with goto case, and the jump keeps the same clickedTool, item
	// and mouseButton. The target's button tests and its clickedTool.Key checks therefore still
	// see the original click, not the key of the case that was reached.
	switch (key)
	{
		// The file commands act only on a left click. The right-click branches are empty, and
		// other buttons such as the middle button match neither branch, so for them the click does
		// nothing but reach HandleGUIChecked.
		case "New":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuNew_Drawing();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "Open":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuOpen_OpenDocument();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Save and SaveAs call the same method, false here and true in the SaveAs case below;
		// SaveAll uses its own method.
		case "Save":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuSave_DocSave(false);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "Close":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuClose_DocCloseActive();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "SaveAs":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuSave_DocSave(true);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "SaveAll":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuSave_DocSaveAll();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Runs for any mouse button and needs no open view: it creates the dialog and shows it
		// modally with this form as owner.
		case "Licensing":
			new RhinoPlugInDialog().ShowDialog(this);
			break;

		// Needs an active view because it reads view.Document directly, without the separate
		// document null check used elsewhere.
		case "DocumentProperties":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
				view.Document.ShowDialog(this);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Printing goes through the view map. A break inside the nested if still leaves the whole
		// switch, so a 3D view shows the message and never reaches Print.
		case "Print":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				// A view map whose ViewMan is a ViewMan3D is refused with a localized message;
				// only other view managers reach the print call.
				if (view.ViewMap.ViewMan is ViewMan3D)
				{
					MessageBox.Show(ResourceHelper.GetString("msgNo3DPrinting"));
					break;
				}
				Brivelin.CyCore.IViewMap viewMap = view.ViewMap;
				if (viewMap != null)
					viewMap.Print();
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Needs an active view, yet the dialog comes from this form's PageDocument rather than
		// from the view's document, and it is skipped when PageDocument is null.
		case "PrinterSetup":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				if (PageDocument == null) break;
				PageDocument.ShowPrintDialog();
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Closes the main form for any mouse button.
		case "Exit":
			Close();
			break;

		// The recent-files list stores each file name as the key of its ListToolItem. A click with
		// no selected item, or whose key is null or empty, opens nothing. The file is opened
		// through the application's document manager for any mouse button.
		case "MRUFiles":
			ListTool tool = clickedTool as ListTool;
			if (tool == null) break;
			ListToolItem mruItem = tool.SelectedItem;
			if (mruItem == null) break;
			string fileName = mruItem.Key;
			if (fileName == null || fileName.Length <= 0) break;
			Brivelin.CyCore.Application.DocManager.OpenDocument(fileName);
			break;

		// Undo and Redo go through the active document's DocUndoManager, so they act on the
		// document shown in the active view and not on other open documents.
		case "Undo":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
				view.Document.DocUndoManager.Undo();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "Redo":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
				view.Document.DocUndoManager.Redo();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Cut, Copy and Paste act on the active document's selection. Paste passes false as its
		// flag, while CopySelectionPoint further down pairs a copy with Paste(view, true).
		case "Cut":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
				view.Document.CutSelection();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "Copy":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
				view.Document.CopySelection();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "Paste":
			if (view == null) break;
			if (mouseButton == MouseButtons.Left)
				view.Document.Paste(view, false);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Delete removes selected drawing objects only when keyboard focus is not elsewhere. It
		// checks owned ToolOptionsWindow forms, controls in the first dock area and a CyBaseChild
		// as active child. If any of them holds the focus, the key press is left to that control
		// and no objects are deleted.
		case "Delete":
			bool toolOptionsFocused = false;
			// Scans the forms owned by this form and stops at the first ToolOptionsWindow that
			// contains the focus.
			foreach (Form form in OwnedForms)
			{
				if (form is ToolOptionsWindow && form.ContainsFocus)
				{
					toolOptionsFocused = true;
					break;
				}
			}
			bool dockPaneFocused = false;
			// Only DockAreas[0] is scanned, so a focused control in a pane of another dock area
			// does not block the delete.
			DockAreaPane pane = _dockManager.DockAreas[0];
			if (pane != null)
			{
				foreach (DockableControlPane dockableControlPane in pane.Panes)
				{
					if (dockableControlPane != null && dockableControlPane.Control != null && dockableControlPane.Control.ContainsFocus)
					{
						dockPaneFocused = true;
						break;
					}
				}
			}
			// An active child of type CyBaseChild blocks the delete whatever has the focus.
			bool isBaseChild = ActiveMdiChild is CyBaseChild;
			// Deletion needs all three tests false and a non-null view. For example, with focus in
			// a docked pane, dockPaneFocused is true and nothing is deleted.
			if (!(toolOptionsFocused || dockPaneFocused || isBaseChild) && view != null)
			{
				if (mouseButton == MouseButtons.Left)
					view.Document.DeleteSelectedObjects();
				else if (mouseButton == MouseButtons.Right) { }
			}
			break;

		// The status bar's visibility follows the Checked state of the StateButtonTool. A tool
		// with this key that is not a state button is ignored.
		case "StatusBar":
			StateButtonTool statusBarButton = item as StateButtonTool;
			if (statusBarButton == null) break;
			if (mouseButton == MouseButtons.Left)
				_statusBar.Visible = statusBarButton.Checked;
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Copies the toggle state into the m_tooltipsEnabled field. Reading that field is left to
		// other code of this form.
		case "ToolTips":
			StateButtonTool toolTipsButton = item as StateButtonTool;
			if (toolTipsButton == null) break;
			if (mouseButton == MouseButtons.Left)
				m_tooltipsEnabled = toolTipsButton.Checked;
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Needs a left click, a view and a document. It builds a rectangle-zoom tool on the view's
		// active foil and pushes it onto the document's ToolStack with true, where the later mouse
		// input in the view completes it.
		case "ZoomRect":
			if (mouseButton != MouseButtons.Left || view == null || document == null) break;
			ToolRectZoom rectZoomTool = new ToolRectZoom(document, view.ActiveFoil);
			document.ToolStack.Push(rectZoomTool, true);
			break;

		// Zooming needs a view map that implements IViewMapGeo, and any other map type is skipped.
		// ZoomOut and ZoomAll below follow the same pattern.
		case "ZoomIn":
			if (view == null) break;
			Brivelin.CyCore.IViewMapGeo zoomInMap = view.ViewMap as Brivelin.CyCore.IViewMapGeo;
			if (zoomInMap == null) break;
			if (mouseButton == MouseButtons.Left)
				zoomInMap.ZoomIn();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "ZoomOut":
			if (view == null) break;
			Brivelin.CyCore.IViewMapGeo zoomOutMap = view.ViewMap as Brivelin.CyCore.IViewMapGeo;
			if (zoomOutMap == null) break;
			if (mouseButton == MouseButtons.Left)
				zoomOutMap.ZoomOut();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "ZoomAll":
			if (view == null) break;
			Brivelin.CyCore.IViewMapGeo zoomAllMap = view.ViewMap as Brivelin.CyCore.IViewMapGeo;
			if (zoomAllMap == null) break;
			if (mouseButton == MouseButtons.Left)
				zoomAllMap.ZoomAll();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Uses Application.ActiveView instead of ActiveMdiChild and runs for any mouse button. It
		// asks the view map to update with the RefreshView reason and a null argument.
		case "RefreshView":
			Brivelin.CyCore.IView activeView = Brivelin.CyCore.Application.ActiveView;
			if (activeView == null || activeView.ViewMap == null) break;
			activeView.ViewMap.UpdateView(ViewUpdateReason.RefreshView, null);
			break;

		// CommonSettings and AppSettings open the same settings dialog and differ only in
		// ShowCommon, which is set before ShowDialog: true here and false for AppSettings.
		// UpdateDrawingAidsState runs after the dialog returns so the toolbar reflects any
		// changes.
		case "CommonSettings":
			if (mouseButton == MouseButtons.Left)
			{
				Brivelin.CyCore.Application.Settings.ShowCommon = true;
				Brivelin.CyCore.Application.Settings.ShowDialog(this, DialogCreateFlags.DefaultToSubPages);
				UpdateDrawingAidsState();
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "AppSettings":
			if (mouseButton == MouseButtons.Left)
			{
				Brivelin.CyCore.Application.Settings.ShowCommon = false;
				Brivelin.CyCore.Application.Settings.ShowDialog(this, DialogCreateFlags.DefaultToSubPages);
				UpdateDrawingAidsState();
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Opens the visualization settings dialog; unlike the two cases above it does not call
		// UpdateDrawingAidsState afterwards.
		case "VisuSettings":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Application.VisuSettings.ShowDialog(this, DialogCreateFlags.DefaultToSubPages);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// A left click flips the grid flag, raises a Changed event on Settings.Grid and then sets
		// the Grid button's Checked to the new value. For example, Enabled false becomes true and
		// the button shows checked. A right click opens the common settings at page index 1.
		case "Grid":
			if (mouseButton == MouseButtons.Left)
			{
				Brivelin.CyCore.Application.Settings.Grid.Enabled = !Brivelin.CyCore.Application.Settings.Grid.Enabled;
				// The Changed event tells listeners on the grid settings that the flag moved. Snap
				// and SnapOnObjects below flip their flags without raising such an event.
				Brivelin.CyCore.Application.Settings.Grid.InvokeEvent(DialogDataEventType.Changed, Brivelin.CyCore.Application.Settings, null);
				// If the Grid tool is missing or is not a StateButtonTool, the break skips only
				// the button sync; the setting has already flipped.
				StateButtonTool gridButton = this.utmMDIParentManagerBasis.Tools["Grid"] as StateButtonTool;
				if (gridButton == null) break;
				gridButton.Checked = Brivelin.CyCore.Application.Settings.Grid.Enabled;
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Application.Settings.ShowCommon = true;
				Brivelin.CyCore.Application.Settings.ShowDialog(this, DialogCreateFlags.DefaultToSubPages, 1);
				UpdateDrawingAidsState();
			}
			break;

		// A left click toggles snapping and mirrors it on the Snap button. A right click opens the
		// common settings at page index 3, the same page SnapOnObjects uses.
		case "Snap":
			if (mouseButton == MouseButtons.Left)
			{
				Brivelin.CyCore.Application.Settings.Snap.Enabled = !Brivelin.CyCore.Application.Settings.Snap.Enabled;
				StateButtonTool snapButton = this.utmMDIParentManagerBasis.Tools["Snap"] as StateButtonTool;
				if (snapButton == null) break;
				snapButton.Checked = Brivelin.CyCore.Application.Settings.Snap.Enabled;
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Application.Settings.ShowCommon = true;
				Brivelin.CyCore.Application.Settings.ShowDialog(this, DialogCreateFlags.DefaultToSubPages, 3);
				UpdateDrawingAidsState();
			}
			break;

		// Same pattern as Snap for snapping on objects, including the right-click page index 3.
		case "SnapOnObjects":
			if (mouseButton == MouseButtons.Left)
			{
				Brivelin.CyCore.Application.Settings.SnapOnObjects.Enabled = !Brivelin.CyCore.Application.Settings.SnapOnObjects.Enabled;
				StateButtonTool snapOnObjectsButton = this.utmMDIParentManagerBasis.Tools["SnapOnObjects"] as StateButtonTool;
				if (snapOnObjectsButton == null) break;
				snapOnObjectsButton.Checked = Brivelin.CyCore.Application.Settings.SnapOnObjects.Enabled;
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Application.Settings.ShowCommon = true;
				Brivelin.CyCore.Application.Settings.ShowDialog(this, DialogCreateFlags.DefaultToSubPages, 3);
				UpdateDrawingAidsState();
			}
			break;

		// Flips the ShowLineWidth flag and raises Changed on the Common settings object, then
		// syncs the button. The event is raised before the button sync, so listeners run even when
		// the button lookup fails.
		case "ShowLineWidth":
			if (mouseButton == MouseButtons.Left)
			{
				Brivelin.CyCore.Application.Settings.Common.ShowLineWidth = !Brivelin.CyCore.Application.Settings.Common.ShowLineWidth;
				Brivelin.CyCore.Application.Settings.Common.InvokeEvent(DialogDataEventType.Changed, Brivelin.CyCore.Application.Settings.Common, null);
				StateButtonTool lineWidthButton = this.utmMDIParentManagerBasis.Tools["ShowLineWidth"] as StateButtonTool;
				if (lineWidthButton == null) break;
				lineWidthButton.Checked = Brivelin.CyCore.Application.Settings.Common.ShowLineWidth;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Same pattern as ShowLineWidth for guide visibility.
		case "ShowGuides":
			if (mouseButton == MouseButtons.Left)
			{
				Brivelin.CyCore.Application.Settings.Common.ShowGuides = !Brivelin.CyCore.Application.Settings.Common.ShowGuides;
				Brivelin.CyCore.Application.Settings.Common.InvokeEvent(DialogDataEventType.Changed, Brivelin.CyCore.Application.Settings.Common, null);
				StateButtonTool showGuidesButton = this.utmMDIParentManagerBasis.Tools["ShowGuides"] as StateButtonTool;
				if (showGuidesButton == null) break;
				showGuidesButton.Checked = Brivelin.CyCore.Application.Settings.Common.ShowGuides;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "New2DView":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuNew_Create2DView();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "New3DView":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuNew_Create3DView();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// A left click makes the SectionViewHow1 sub-tool visible and records it in tempModeTools.
		// The toolbar is wrapped in a begin/end update that also disables tool-click events, so
		// the visibility change raises no nested clicks.
		case "NewSectionView":
			if (mouseButton == MouseButtons.Left)
			{
				// Starts as true so that, if BeginUpdateAndDisableToolClickEvent throws before
				// returning, the finally block still calls EndUpdateAndReenableToolClickEvent with
				// true.
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					// Every tool whose key is SectionViewHow1 is shown and added, without stopping
					// at the first match.
					foreach (ToolBase sectionHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (sectionHowTool.Key == "SectionViewHow1")
						{
							sectionHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(sectionHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
				// Runs after the toolbar update ends. The straight section tool starts only if
				// SectionViewHow1 is enabled, so a disabled sub-tool leaves it visible but idle.
				if (this.utmMDIParentManagerBasis.Tools["SectionViewHow1"].SharedProps.Enabled)
					Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(ActiveMdiChild as Brivelin.CyCore.IView);
			}
			else if (mouseButton == MouseButtons.Right)
			{
				// A right click skips the sub-tool setup and opens the section dialog owned by
				// this form.
				Brivelin.CyCore.Sections.Sections.ShowSectionDialog(this);
			}
			break;

		// Clicked directly, the sub-tool starts the straight section tool on a left click or opens
		// the section dialog on a right click. Neither action needs the Enabled test used above.
		case "SectionViewHow1":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(ActiveMdiChild as Brivelin.CyCore.IView);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Sections.Sections.ShowSectionDialog(this);
			break;

		case "FullscreenWalkthrough":
			if (mouseButton == MouseButtons.Left)
				nm_SubmenuNew_Create3DFullscreenView();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Switches tabbed MDI on or off to match the button's Checked state, and needs a left
		// click and a StateButtonTool.
		case "TabbedMDI":
			if (mouseButton == MouseButtons.Left)
			{
				StateButtonTool tabbedMdiButton = item as StateButtonTool;
				if (tabbedMdiButton == null) break;
				setTabbedMdiManagerState(tabbedMdiButton.Checked);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// The four layout keys pass the matching MdiLayout value to Form.LayoutMdi, which arranges
		// or tiles the open MDI children.
		case "MDILayoutArrangeIcons":
			if (mouseButton == MouseButtons.Left)
				this.LayoutMdi(MdiLayout.ArrangeIcons);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "MDILayoutCascade":
			if (mouseButton == MouseButtons.Left)
				this.LayoutMdi(MdiLayout.Cascade);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "MDILayoutHorizontalTile":
			if (mouseButton == MouseButtons.Left)
				this.LayoutMdi(MdiLayout.TileHorizontal);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "MDILayoutVerticalTile":
			if (mouseButton == MouseButtons.Left)
				this.LayoutMdi(MdiLayout.TileVertical);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// The help keys open GlobalConfig.HelpFilePath through Help.ShowHelp, each with a
		// different HelpNavigator. HelpFind passes an empty search parameter.
		case "HelpContent":
			if (mouseButton == MouseButtons.Left)
				Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.TableOfContents);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "HelpIndex":
			if (mouseButton == MouseButtons.Left)
				Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.Index);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "HelpFind":
			if (mouseButton == MouseButtons.Left)
				Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.Find, "");
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Runs for any mouse button. It starts a process whose FileName is the training-videos
		// address from VersionResources, and any exception from Start is logged with a null source
		// instead of reaching the user.
		case "TrainingVideos":
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = VersionResources.TrainingVideosUrl;
				process.Start();
			}
			catch (System.Exception exc)
			{
				Logging.Log(null, exc);
			}
			break;

		// Shows the about box with no extra dialog pages, owned by this form.
		case "HelpInfo":
			if (mouseButton == MouseButtons.Left)
				new AboutBoxData().ShowDialog(this, DialogCreateFlags.None);
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// A left click resets the tool stack, then shows, enables and checks the SelectHow1
		// sub-tool inside the guarded toolbar update. ResetToolStack runs inside the try, so an
		// exception from it is logged and End is still called with the initial true.
		case "Select":
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					ResetToolStack();
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					// The cast to StateButtonTool just below this block throws if SelectHow1 is
					// not a state button. The catch then logs it, and the finally still ends the
					// toolbar update.
					foreach (ToolBase selectHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (selectHowTool.Key == "SelectHow1")
						{
							selectHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							selectHowTool.SharedProps.Enabled = true;
							tempModeTools.Add(selectHowTool);
							((StateButtonTool)selectHowTool).Checked = true;
							// Stops at the first SelectHow1 match, unlike the section and guide
							// loops, which add every match.
							break;
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Clicking the sub-tool itself starts selection on a left click.
		case "SelectHow1":
			if (mouseButton == MouseButtons.Left)
				StartSelection();
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Only a right click continues. It jumps to the GuideLine case, where clickedTool.Key is
		// "GuideLine2D", so sHowPrefix becomes "GuideLine2D". That case's right branch is empty,
		// so the jump has no further effect.
		case "GuideLine2D":
			if (mouseButton != MouseButtons.Right) break;
			goto case "GuideLine";

		// The Guides popup forwards the click to whichever guide kind is checked in it. Its Tools
		// are scanned in order, and the first checked StateButtonTool decides.
		case "Guides":
			PopupMenuTool guidesPopup = item as PopupMenuTool;
			if (guidesPopup == null) break;
			foreach (ToolBase guideKind in guidesPopup.Tools)
			{
				if (guideKind is StateButtonTool && ((StateButtonTool)guideKind).Checked)
				{
					if (mouseButton == MouseButtons.Left)
					{
						// The family sections keep the child key set here as sHowPrefix instead of
						// the popup key "Guides"; "GuideRange" jumps to the "GuideLine" section.
						sHowPrefix = guideKind.Key;
						// goto case leaves the foreach and the if chains at once, so only the
						// first checked kind is handled. A checked kind whose key matches none of
						// these names is passed over, and the loop goes on to the next one.
						if (guideKind.Key == "GuideLine")
							goto case "GuideLine";
						else if (guideKind.Key == "GuideRange")
							goto case "GuideLine";
						else if (guideKind.Key == "GuideRect")
							goto case "GuideRect";
						else if (guideKind.Key == "GuideCircle")
							goto case "GuideCircle";
						else if (guideKind.Key == "GuideEllipse")
							goto case "GuideEllipse";
						else if (guideKind.Key == "GuideLine3D")
							goto case "GuideLine3D";
					}
					else if (mouseButton == MouseButtons.Right)
					{
						// A right click passes the checked kind's key to the Guides helper. The
						// loop does not stop here, so every checked kind gets its own right-click
						// call.
						Brivelin.CyCore.Guides.Guides.OnGuidesRightClick(view, guideKind.Key);
					}
				}
			}
			break;

		// Shared by both keys and by the jump from Guides. When reached from Guides,
		// clickedTool.Key is still "Guides", so the sHowPrefix set there is kept. When clicked
		// directly, the prefix becomes "GuideLine" or "GuideRange".
		case "GuideLine":
		case "GuideRange":
			if (clickedTool.Key != "Guides")
				sHowPrefix = clickedTool.Key;
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					// Same guarded update as above: the How sub-tools are made visible while
					// tool-click events are off.
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase guideHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						// The eight GuideHow keys are shown and appended to tempModeTools, which
						// the loop below reads after the update ends.
						if (guideHowTool.Key == "GuideHow1" || guideHowTool.Key == "GuideHow2" || guideHowTool.Key == "GuideHow3" || guideHowTool.Key == "GuideHow4" || guideHowTool.Key == "GuideHow5" || guideHowTool.Key == "GuideHow6" || guideHowTool.Key == "GuideHow7" || guideHowTool.Key == "GuideHow8")
						{
							guideHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(guideHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				// Finds the first checked How sub-tool in tempModeTools order and jumps to its
				// case, which uses the sHowPrefix chosen above. With none checked, the loop ends
				// and the case breaks without starting a guide tool.
				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedGuideHow = obj as StateButtonTool;
					if (checkedGuideHow == null || !checkedGuideHow.Checked)
						continue;
					if (checkedGuideHow.Key == "GuideHow1")
						goto case "GuideHow1";
					else if (checkedGuideHow.Key == "GuideHow2")
						goto case "GuideHow2";
					else if (checkedGuideHow.Key == "GuideHow3")
						goto case "GuideHow3";
					else if (checkedGuideHow.Key == "GuideHow4")
						goto case "GuideHow4";
					else if (checkedGuideHow.Key == "GuideHow5")
						goto case "GuideHow5";
					else if (checkedGuideHow.Key == "GuideHow6")
						goto case "GuideHow6";
					else if (checkedGuideHow.Key == "GuideHow7")
						goto case "GuideHow7";
					else if (checkedGuideHow.Key == "GuideHow8")
						goto case "GuideHow8";
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// When the sub-tool sits in a menu whose key starts with "Ribbon", sHowPrefix is rebuilt
		// from that menu key with every "Ribbon" removed. For example, "RibbonGuideCircle" gives
		// "GuideCircle". Otherwise the prefix left by an earlier click is used as it is.
		case "GuideHow1":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			// The left click starts the guide construction for this How variant. The right click
			// passes the variant's own key and the prefix to the common right-click handler.
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow1", sHowPrefix);
			break;

		case "GuideHow2":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow2Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow2", sHowPrefix);
			break;

		case "GuideHow3":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow3Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow3", sHowPrefix);
			break;

		case "GuideHow4":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow4Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow4", sHowPrefix);
			break;

		case "GuideHow5":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow5Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow5", sHowPrefix);
			break;

		case "GuideHow6":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow6Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow6", sHowPrefix);
			break;

		case "GuideHow7":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow7Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow7", sHowPrefix);
			break;

		case "GuideHow8":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow8Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow8", sHowPrefix);
			break;

		// MultiGuides uses the same ribbon-prefix rule but calls the How9 handlers, and passes
		// "GuideHow9" as its key on a right click.
		case "MultiGuides":
			if (item.OwningMenu != null && item.OwningMenu.Key.StartsWith("Ribbon"))
				sHowPrefix = item.OwningMenu.Key.Replace("Ribbon", string.Empty);

			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideHow9Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideHow9", sHowPrefix);
			break;

		// Rectangle guides have a single How sub-tool. After the toolbar update, a left click
		// always jumps to GuideRectHow1, even if that tool was not found and nothing was added to
		// tempModeTools.
		case "GuideRect":
			if (clickedTool.Key != "Guides")
				sHowPrefix = clickedTool.Key;
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					ToolBase guideRectHow = this.utmMDIParentManagerBasis.Tools["GuideRectHow1"];
					if (guideRectHow != null)
					{
						guideRectHow.InstanceProps.Visible = DefaultableBoolean.True;
						tempModeTools.Add(guideRectHow);
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
				goto case "GuideRectHow1";
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Starts the rectangle guide, or handles its right click, using sHowPrefix, which the
		// GuideRect case has set unless it was reached from the Guides popup.
		case "GuideRectHow1":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideRectHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideRectHow1", sHowPrefix);
			break;

		// Circle guides show six How sub-tools and then jump to the first checked one, following
		// the GuideLine pattern.
		case "GuideCircle":
			if (clickedTool.Key != "Guides")
				sHowPrefix = clickedTool.Key;
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase guideCircleHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (guideCircleHowTool.Key == "GuideCircleHow1" || guideCircleHowTool.Key == "GuideCircleHow2" || guideCircleHowTool.Key == "GuideCircleHow3" || guideCircleHowTool.Key == "GuideCircleHow4" || guideCircleHowTool.Key == "GuideCircleHow5" || guideCircleHowTool.Key == "GuideCircleHow6")
						{
							guideCircleHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(guideCircleHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				// Scans in tempModeTools order. Because ResetModeTools is called before the new
				// tools are added, this scan meets the six circle sub-tools in the order the
				// toolbar enumerates them.
				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedGuideCircleHow = obj as StateButtonTool;
					if (checkedGuideCircleHow == null || !checkedGuideCircleHow.Checked)
						continue;
					if (checkedGuideCircleHow.Key == ("GuideCircleHow1"))
						goto case "GuideCircleHow1";
					else if (checkedGuideCircleHow.Key == ("GuideCircleHow2"))
						goto case "GuideCircleHow2";
					else if (checkedGuideCircleHow.Key == ("GuideCircleHow3"))
						goto case "GuideCircleHow3";
					else if (checkedGuideCircleHow.Key == ("GuideCircleHow4"))
						goto case "GuideCircleHow4";
					else if (checkedGuideCircleHow.Key == ("GuideCircleHow5"))
						goto case "GuideCircleHow5";
					else if (checkedGuideCircleHow.Key == ("GuideCircleHow6"))
						goto case "GuideCircleHow6";
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Each GuideCircleHow case maps a left click to its own numbered Guides handler and a
		// right click to the shared right-click handler, with the same prefix.
		case "GuideCircleHow1":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideCircleHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow1", sHowPrefix);
			break;

		case "GuideCircleHow2":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideCircleHow2Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow2", sHowPrefix);
			break;

		case "GuideCircleHow3":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideCircleHow3Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow3", sHowPrefix);
			break;

		case "GuideCircleHow4":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideCircleHow4Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow4", sHowPrefix);
			break;

		case "GuideCircleHow5":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideCircleHow5Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow5", sHowPrefix);
			break;

		case "GuideCircleHow6":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideCircleHow6Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideCircleHow6", sHowPrefix);
			break;

		// Ellipse guides follow the same pattern with three How sub-tools.
		case "GuideEllipse":
			if (clickedTool.Key != "Guides")
				sHowPrefix = clickedTool.Key;
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase guideEllipseHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (guideEllipseHowTool.Key == "GuideEllipseHow1" || guideEllipseHowTool.Key == "GuideEllipseHow2" || guideEllipseHowTool.Key == "GuideEllipseHow3")
						{
							guideEllipseHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(guideEllipseHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedGuideEllipseHow = obj as StateButtonTool;
					if (checkedGuideEllipseHow == null || !checkedGuideEllipseHow.Checked)
						continue;
					if (checkedGuideEllipseHow.Key == ("GuideEllipseHow1"))
						goto case "GuideEllipseHow1";
					else if (checkedGuideEllipseHow.Key == ("GuideEllipseHow2"))
						goto case "GuideEllipseHow2";
					else if (checkedGuideEllipseHow.Key == ("GuideEllipseHow3"))
						goto case "GuideEllipseHow3";
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "GuideEllipseHow1":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideEllipseHow1", sHowPrefix);
			break;

		case "GuideEllipseHow2":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow2Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideEllipseHow2", sHowPrefix);
			break;

		case "GuideEllipseHow3":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow3Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "GuideEllipseHow3", sHowPrefix);
			break;

		// 3D line guides follow the same pattern with twelve How sub-tools, Guide3DHow1 through
		// Guide3DHow12.
		case "GuideLine3D":
			if (clickedTool.Key != "Guides")
				sHowPrefix = clickedTool.Key;
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase guide3DHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (guide3DHowTool.Key == "Guide3DHow1" || guide3DHowTool.Key == "Guide3DHow2" || guide3DHowTool.Key == "Guide3DHow3" || guide3DHowTool.Key == "Guide3DHow4" || guide3DHowTool.Key == "Guide3DHow5" || guide3DHowTool.Key == "Guide3DHow6" || guide3DHowTool.Key == "Guide3DHow7" || guide3DHowTool.Key == "Guide3DHow8" || guide3DHowTool.Key == "Guide3DHow9" || guide3DHowTool.Key == "Guide3DHow10" || guide3DHowTool.Key == "Guide3DHow11" || guide3DHowTool.Key == "Guide3DHow12")
						{
							guide3DHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(guide3DHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				// If several of the twelve are checked, the first one met in tempModeTools wins,
				// and the others are not started.
				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedGuide3DHow = obj as StateButtonTool;
					if (checkedGuide3DHow == null || !checkedGuide3DHow.Checked)
						continue;
					if (checkedGuide3DHow.Key == "Guide3DHow1")
						goto case "Guide3DHow1";
					else if (checkedGuide3DHow.Key == "Guide3DHow2")
						goto case "Guide3DHow2";
					else if (checkedGuide3DHow.Key == "Guide3DHow3")
						goto case "Guide3DHow3";
					else if (checkedGuide3DHow.Key == "Guide3DHow4")
						goto case "Guide3DHow4";
					else if (checkedGuide3DHow.Key == "Guide3DHow5")
						goto case "Guide3DHow5";
					else if (checkedGuide3DHow.Key == "Guide3DHow6")
						goto case "Guide3DHow6";
					else if (checkedGuide3DHow.Key == "Guide3DHow7")
						goto case "Guide3DHow7";
					else if (checkedGuide3DHow.Key == "Guide3DHow8")
						goto case "Guide3DHow8";
					else if (checkedGuide3DHow.Key == "Guide3DHow9")
						goto case "Guide3DHow9";
					else if (checkedGuide3DHow.Key == "Guide3DHow10")
						goto case "Guide3DHow10";
					else if (checkedGuide3DHow.Key == "Guide3DHow11")
						goto case "Guide3DHow11";
					else if (checkedGuide3DHow.Key == "Guide3DHow12")
						goto case "Guide3DHow12";
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// The 3D How cases call the OnGuideGuide3DHowN handlers and otherwise match the circle and
		// ellipse How cases.
		case "Guide3DHow1":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow1", sHowPrefix);
			break;

		case "Guide3DHow2":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow2Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow2", sHowPrefix);
			break;

		case "Guide3DHow3":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow3Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow3", sHowPrefix);
			break;

		case "Guide3DHow4":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow4Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow4", sHowPrefix);
			break;

		case "Guide3DHow5":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow5Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow5", sHowPrefix);
			break;

		case "Guide3DHow6":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow6Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow6", sHowPrefix);
			break;

		case "Guide3DHow7":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow7Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow7", sHowPrefix);
			break;

		case "Guide3DHow8":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow8Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow8", sHowPrefix);
			break;

		case "Guide3DHow9":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow9Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow9", sHowPrefix);
			break;

		case "Guide3DHow10":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow10Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow10", sHowPrefix);
			break;

		case "Guide3DHow11":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow11Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow11", sHowPrefix);
			break;

		case "Guide3DHow12":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow12Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(view, "Guide3DHow12", sHowPrefix);
			break;

		// Only a right click continues. Through MeasuringDistance, it ends in
		// Measuring.OnMeasuringRightClick for the current view.
		case "RibbonMeasureMenu":
			if (mouseButton != MouseButtons.Right) break;
			goto case "MeasuringDistance";

		// A left click shows the five measuring sub-tools and then jumps to the first checked one.
		// A right click goes straight to the measuring right-click handler.
		case "Measuring":
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase measuringHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (measuringHowTool.Key == "MeasuringDistance" || measuringHowTool.Key == "MeasuringLinePoint" || measuringHowTool.Key == "MeasuringDistancePolygon" || measuringHowTool.Key == "MeasuringAngle" || measuringHowTool.Key == "MeasuringDistancePolygonText")
						{
							measuringHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(measuringHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				// The if chain tests MeasuringAngle last, but which sub-tool runs depends only on
				// which checked tool comes first in tempModeTools.
				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedMeasuringHow = obj as StateButtonTool;
					if (checkedMeasuringHow == null || !checkedMeasuringHow.Checked)
						continue;
					if (checkedMeasuringHow.Key == "MeasuringDistance")
						goto case "MeasuringDistance";
					else if (checkedMeasuringHow.Key == "MeasuringLinePoint")
						goto case "MeasuringLinePoint";
					else if (checkedMeasuringHow.Key == "MeasuringDistancePolygon")
						goto case "MeasuringDistancePolygon";
					else if (checkedMeasuringHow.Key == "MeasuringDistancePolygonText")
						goto case "MeasuringDistancePolygonText";
					else if (checkedMeasuringHow.Key == "MeasuringAngle")
						goto case "MeasuringAngle";
				}
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
			}
			break;

		// Distance calls How1, LinePoint How2, DistancePolygon How3, DistancePolygonText How5 and
		// Angle How4. Every one sends a right click to the same OnMeasuringRightClick.
		case "MeasuringDistance":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow1Click(view);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
			break;

		case "MeasuringLinePoint":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow2Click(view);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
			break;

		case "MeasuringDistancePolygon":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow3Click(view);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
			break;

		case "MeasuringDistancePolygonText":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow5Click(view);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
			break;

		case "MeasuringAngle":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringHow4Click(view);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measuring.Measuring.OnMeasuringRightClick(view);
			break;

		// Only a right click continues. It reaches the right branch of SingleMeasurement, which
		// calls OnMeasureRightClick with "SingleMeasurement".
		case "RibbonMeasure":
			if (mouseButton != MouseButtons.Right) break;
			goto case "SingleMeasurement";

		// The Measurement popup jumps to its first checked kind for any mouse button. The target
		// case then checks the button, so a left click starts the kind and a right click opens its
		// right-click handling.
		case "Measurement":
			PopupMenuTool measurementPopup = item as PopupMenuTool;
			if (measurementPopup == null) break;
			foreach (ToolBase measurementKind in measurementPopup.Tools)
			{
				StateButtonTool measurementKindButton = measurementKind as StateButtonTool;
				if (measurementKindButton != null && measurementKindButton.Checked)
				{
					if (measurementKind.Key == "SingleMeasurement")
						goto case "SingleMeasurement";
					else if (measurementKind.Key == "MultiMeasurement")
						goto case "MultiMeasurement";
					else if (measurementKind.Key == "MeasurementHeight1")
						goto case "MeasurementHeight1";
					else if (measurementKind.Key == "MeasurementHeight2")
						goto case "MeasurementHeight2";
					else if (measurementKind.Key == "CumulativeMeasurement")
						goto case "CumulativeMeasurement";
					else if (measurementKind.Key == "AngleMeasurement")
						goto case "AngleMeasurement";
				}
			}
			break;

		// The angle measurement has one How sub-tool. A left click always continues into
		// AngleMeasurementHow1, which sets sHowPrefix to "AngleMeasurement".
		case "AngleMeasurement":
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					ToolBase angleMeasurementHow = this.utmMDIParentManagerBasis.Tools["AngleMeasurementHow1"];
					if (angleMeasurementHow != null)
					{
						angleMeasurementHow.InstanceProps.Visible = DefaultableBoolean.True;
						tempModeTools.Add(angleMeasurementHow);
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
				goto case "AngleMeasurementHow1";
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "AngleMeasurement");
			}
			break;

		// Sets sHowPrefix before the toolbar update, so it holds "SingleMeasurement" even if the
		// update throws and is logged.
		case "SingleMeasurement":
			if (mouseButton == MouseButtons.Left)
			{
				sHowPrefix = "SingleMeasurement";
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase singleMeasurementHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (singleMeasurementHowTool.Key == "SingleMeasurementHow1" || singleMeasurementHowTool.Key == "SingleMeasurementHow2" || singleMeasurementHowTool.Key == "SingleMeasurementHow3" || singleMeasurementHowTool.Key == "SingleMeasurementHow4" || singleMeasurementHowTool.Key == "SingleMeasurementHow5")
						{
							singleMeasurementHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(singleMeasurementHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				// Jumps to the first checked of the five single-measurement How tools. With none
				// checked, no measurement starts.
				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedSingleMeasurementHow = obj as StateButtonTool;
					if (checkedSingleMeasurementHow == null || !checkedSingleMeasurementHow.Checked)
						continue;
					if (checkedSingleMeasurementHow.Key == "SingleMeasurementHow1")
						goto case "SingleMeasurementHow1";
					else if (checkedSingleMeasurementHow.Key == "SingleMeasurementHow2")
						goto case "SingleMeasurementHow2";
					else if (checkedSingleMeasurementHow.Key == "SingleMeasurementHow3")
						goto case "SingleMeasurementHow3";
					else if (checkedSingleMeasurementHow.Key == "SingleMeasurementHow4")
						goto case "SingleMeasurementHow4";
					else if (checkedSingleMeasurementHow.Key == "SingleMeasurementHow5")
						goto case "SingleMeasurementHow5";
				}
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "SingleMeasurement");
			}
			break;

		// Same pattern as SingleMeasurement with three How sub-tools and the prefix
		// "MultiMeasurement".
		case "MultiMeasurement":
			if (mouseButton == MouseButtons.Left)
			{
				sHowPrefix = "MultiMeasurement";
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase multiMeasurementHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (multiMeasurementHowTool.Key == "MultiMeasurementHow1" || multiMeasurementHowTool.Key == "MultiMeasurementHow2" || multiMeasurementHowTool.Key == "MultiMeasurementHow3")
						{
							multiMeasurementHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(multiMeasurementHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedMultiMeasurementHow = obj as StateButtonTool;
					if (checkedMultiMeasurementHow == null || !checkedMultiMeasurementHow.Checked)
						continue;
					if (checkedMultiMeasurementHow.Key == "MultiMeasurementHow1")
						goto case "MultiMeasurementHow1";
					else if (checkedMultiMeasurementHow.Key == "MultiMeasurementHow2")
						goto case "MultiMeasurementHow2";
					else if (checkedMultiMeasurementHow.Key == "MultiMeasurementHow3")
						goto case "MultiMeasurementHow3";
				}
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "MultiMeasurement");
			}
			break;

		// The first height measurement has one How sub-tool and always continues into
		// MeasurementHeight1How1 on a left click, where the prefix becomes "HeightMeasurement1".
		case "MeasurementHeight1":
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					ToolBase measurementHeight1How = this.utmMDIParentManagerBasis.Tools["MeasurementHeight1How1"];
					if (measurementHeight1How != null)
					{
						measurementHeight1How.InstanceProps.Visible = DefaultableBoolean.True;
						tempModeTools.Add(measurementHeight1How);
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
				goto case "MeasurementHeight1How1";
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "MeasurementHeight1");
			}
			break;

		// Same as MeasurementHeight1, continuing into MeasurementHeight2How1 with the prefix
		// "HeightMeasurement2".
		case "MeasurementHeight2":
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					ToolBase measurementHeight2How = this.utmMDIParentManagerBasis.Tools["MeasurementHeight2How1"];
					if (measurementHeight2How != null)
					{
						measurementHeight2How.InstanceProps.Visible = DefaultableBoolean.True;
						tempModeTools.Add(measurementHeight2How);
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
				goto case "MeasurementHeight2How1";
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "MeasurementHeight2");
			}
			break;

		// Same pattern with two How sub-tools and the prefix "CumulativeMeasurement".
		case "CumulativeMeasurement":
			if (mouseButton == MouseButtons.Left)
			{
				sHowPrefix = "CumulativeMeasurement";
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					foreach (ToolBase cumulativeMeasurementHowTool in this.utmMDIParentManagerBasis.Tools)
					{
						if (cumulativeMeasurementHowTool.Key == "CumulativeMeasurementHow1" || cumulativeMeasurementHowTool.Key == "CumulativeMeasurementHow2")
						{
							cumulativeMeasurementHowTool.InstanceProps.Visible = DefaultableBoolean.True;
							tempModeTools.Add(cumulativeMeasurementHowTool);
						}
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}

				foreach (object obj in tempModeTools)
				{
					StateButtonTool checkedCumulativeMeasurementHow = obj as StateButtonTool;
					if (checkedCumulativeMeasurementHow == null || !checkedCumulativeMeasurementHow.Checked)
						continue;
					if (checkedCumulativeMeasurementHow.Key == "CumulativeMeasurementHow1")
						goto case "CumulativeMeasurementHow1";
					else if (checkedCumulativeMeasurementHow.Key == "CumulativeMeasurementHow2")
						goto case "CumulativeMeasurementHow2";
				}
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Measurement.Measures.OnMeasureRightClick(view, "CumulativeMeasurement");
			}
			break;

		// The How cases of every measurement family share the numbered Measures handlers. What
		// tells the families apart is the sHowPrefix set first. For example, SingleMeasurementHow1
		// and MultiMeasurementHow1 both call OnMeasureHow1Click, with "SingleMeasurement" and
		// "MultiMeasurement".
		case "SingleMeasurementHow1":
			sHowPrefix = "SingleMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, sHowPrefix);
			break;

		case "SingleMeasurementHow2":
			sHowPrefix = "SingleMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow2Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow2RightClick(view, sHowPrefix);
			break;

		case "SingleMeasurementHow3":
			sHowPrefix = "SingleMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow3Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow3RightClick(view, sHowPrefix);
			break;

		// How4 and How5 act only on a left click; the prefix is still set for any button before
		// that test.
		case "SingleMeasurementHow4":
			sHowPrefix = "SingleMeasurement";
			if (mouseButton != MouseButtons.Left) break;
			Brivelin.CyCore.Measurement.Measures.OnMeasureHow4Click(view, sHowPrefix);
			break;

		case "SingleMeasurementHow5":
			sHowPrefix = "SingleMeasurement";
			if (mouseButton != MouseButtons.Left) break;
			Brivelin.CyCore.Measurement.Measures.OnMeasureHow5Click(view, sHowPrefix);
			break;

		case "MultiMeasurementHow1":
			sHowPrefix = "MultiMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, sHowPrefix);
			break;

		case "MultiMeasurementHow2":
			sHowPrefix = "MultiMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow2Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow2RightClick(view, sHowPrefix);
			break;

		case "MultiMeasurementHow3":
			sHowPrefix = "MultiMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow3Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow3RightClick(view, sHowPrefix);
			break;

		case "AngleMeasurementHow1":
			sHowPrefix = "AngleMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, sHowPrefix);
			break;

		// The height How cases pass "HeightMeasurement2" and "HeightMeasurement1", not their tool
		// keys, which begin with "MeasurementHeight".
		case "MeasurementHeight2How1":
			sHowPrefix = "HeightMeasurement2";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, sHowPrefix);
			break;

		case "CumulativeMeasurementHow1":
			sHowPrefix = "CumulativeMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, sHowPrefix);
			break;

		case "CumulativeMeasurementHow2":
			sHowPrefix = "CumulativeMeasurement";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow2Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow2RightClick(view, sHowPrefix);
			break;

		case "MeasurementHeight1How1":
			sHowPrefix = "HeightMeasurement1";
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(view, sHowPrefix);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Measurement.Measures.OnMeasureHow1RightClick(view, sHowPrefix);
			break;

		// The Text popup jumps to the first checked text kind for any button, and TextTool and
		// TextLabelTool then test the button themselves.
		case "Text":
			PopupMenuTool textPopup = item as PopupMenuTool;
			if (textPopup == null) break;
			foreach (ToolBase textKind in textPopup.Tools)
			{
				StateButtonTool textKindButton = textKind as StateButtonTool;
				if (textKindButton != null && textKindButton.Checked)
				{
					if (textKind.Key == "TextTool")
						goto case "TextTool";
					else if (textKind.Key == "TextLabelTool")
						goto case "TextLabelTool";
				}
			}
			break;

		// A left click shows TextHow1 and always continues into it, which starts text placement. A
		// right click calls the text right-click handler directly.
		case "TextTool":
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					ToolBase textHow = this.utmMDIParentManagerBasis.Tools["TextHow1"];
					if (textHow != null)
					{
						textHow.InstanceProps.Visible = DefaultableBoolean.True;
						tempModeTools.Add(textHow);
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
				goto case "TextHow1";
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Text.TextTool.OnTextRightClick(view);
			}
			break;

		case "TextHow1":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Text.TextTool.OnTextHow1Click(view);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Text.TextTool.OnTextRightClick(view);
			break;

		// A left click shows TextLabelHowLine and always continues into it. A right click calls
		// the label right-click handler.
		case "TextLabelTool":
			if (mouseButton == MouseButtons.Left)
			{
				bool suspendUpdate = true;
				try
				{
					suspendUpdate = this.BeginUpdateAndDisableToolClickEvent();
					ResetModeTools();
					ToolBase textLabelHow = this.utmMDIParentManagerBasis.Tools["TextLabelHowLine"];
					if (textLabelHow != null)
					{
						textLabelHow.InstanceProps.Visible = DefaultableBoolean.True;
						tempModeTools.Add(textLabelHow);
					}
				}
				catch (System.Exception exc)
				{
					Logging.Log(this, exc);
				}
				finally
				{
					this.EndUpdateAndReenableToolClickEvent(suspendUpdate);
				}
				goto case "TextLabelHowLine";
			}
			else if (mouseButton == MouseButtons.Right)
			{
				Brivelin.CyCore.Text.TextLabelTool.OnTextLabelRightClick(view);
			}
			break;

		case "TextLabelHowLine":
			if (mouseButton == MouseButtons.Left)
				Brivelin.CyCore.Text.TextLabelTool.OnTextLabelHowLineClick(view);
			else if (mouseButton == MouseButtons.Right)
				Brivelin.CyCore.Text.TextLabelTool.OnTextLabelRightClick(view);
			break;

		// Both move keys call MoveSelection on the active document; only the boolean differs,
		// false here and true for MoveSelectionPoint.
		case "MoveSelection":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.MoveSelection(view, false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "MoveSelectionPoint":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.MoveSelection(view, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Mirroring in place goes through the document with its last flag false. The MirrorCopy
		// keys below call AECManager.MirrorSelection with the document passed in and the last flag
		// true.
		case "MirrorAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.MirrorSelection(view, true, false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "MirrorAtCenter":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.MirrorSelection(view, false, false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "MirrorCopyAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				AECManager.MirrorSelection(document, view, true, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "MirrorCopyCenter":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				AECManager.MirrorSelection(document, view, false, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Rotation in the view plane, with false here and true for the Point variant.
		case "RotateSelectionViewPlane":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelectionInViewPlane(view, false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "RotateSelectionPointViewPlane":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelectionInViewPlane(view, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Rotation about a fixed axis. X, Y and Z each come as a pair differing only in the final
		// boolean, in the same way as the view-plane pair.
		case "RotateSelectionXAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelection(view, AxisType.X, false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "RotateSelectionXPointAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelection(view, AxisType.X, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "RotateSelectionYAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelection(view, AxisType.Y, false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "RotateSelectionYPointAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelection(view, AxisType.Y, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "RotateSelectionZAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelection(view, AxisType.Z, false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "RotateSelectionZPointAxis":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.RotateSelection(view, AxisType.Z, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Sets every selected object's DrawingPriority to 20. An empty or null selection does
		// nothing.
		case "DrawingPriorityMax":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				BaseObjectCollList list = document.SelectedObjects;
				if (list == null || list.Count <= 0) break;
				foreach (IBaseObject obj in list)
				{
					// Each object is taken out of the view manager before its priority changes and
					// put back afterwards, so it is reinserted under the new priority. Changing
					// the value without this pair would leave the view manager holding the object
					// under its old priority.
					document.ViewManRemove(obj as BaseObject, true);
					obj.DrawingPriority = 20;
					document.ViewManInsert(obj as BaseObject, true);
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Same remove, set, insert cycle with the priority set to 0.
		case "DrawingPriorityMin":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				BaseObjectCollList list = document.SelectedObjects;
				if (list == null || list.Count <= 0) break;
				foreach (IBaseObject obj in list)
				{
					document.ViewManRemove(obj as BaseObject, true);
					obj.DrawingPriority = 0;
					document.ViewManInsert(obj as BaseObject, true);
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Adds one to each selected object's priority, for example 5 to 6. Nothing in this code
		// limits the result, so an object at 20 becomes 21.
		case "DrawingPriorityUp":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				BaseObjectCollList list = document.SelectedObjects;
				if (list == null || list.Count <= 0) break;
				foreach (IBaseObject obj in list)
				{
					document.ViewManRemove(obj as BaseObject, true);
					obj.DrawingPriority++;
					document.ViewManInsert(obj as BaseObject, true);
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Subtracts one from each selected object's priority, for example 5 to 4, with the same
		// remove and reinsert around the change and no lower limit applied here.
		case "DrawingPriorityDown":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				BaseObjectCollList list = document.SelectedObjects;
				if (list == null || list.Count <= 0) break;
				foreach (IBaseObject obj in list)
				{
					document.ViewManRemove(obj as BaseObject, true);
					obj.DrawingPriority--;
					document.ViewManInsert(obj as BaseObject, true);
				}
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Group and Ungroup pass the active view to the document, which acts on its current
		// selection.
		case "GroupObjects":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.GroupSelectedObjects(view);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "UngroupObjects":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.UngroupSelectedObjects(view);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// A null first selected object returns from the method instead of breaking, so
		// HandleGUIChecked is not called for this click. Otherwise a multi-copy tool is pushed
		// onto the ToolStack with false, unlike the true used by the other tool pushes.
		case "MultiCopySelection":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				if (document.SelectedObjects[0] == null) return;
				document.ToolStack.Push(new ToolMultiCopy(document, view.ActiveFoil), false);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Copies the selection and pastes it at once with Paste's flag true, while the plain Paste
		// command uses false.
		case "CopySelectionPoint":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				document.CopySelection();
				document.Paste(view, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Passes only the first selected object to AssignObjectProperties, and no check on the
		// selection is done here.
		case "AssignProperties":
			if (mouseButton == MouseButtons.Left)
			{
				if (document == null) break;
				AssignProperties.AssignProperties.AssignObjectProperties(document.SelectedObjects[0]);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Each display-mode key sets the DisplayMode of the active 3D view map and needs a View3D
		// with a ViewMap3D.
		case "DispWire":
			View3D viewWire = ActiveMdiChild as View3D;
			if (viewWire == null) break;
			Brivelin.CyCore.ViewMap3D viewMapWire = viewWire.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapWire == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapWire.DisplayMode = DisplayMode.Wire;

				// When the item sits in a menu, the menu's small image is replaced by the item's
				// image, so the popup button shows the mode last picked. The other display-mode
				// and background keys do the same.
				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "DispInklined":
			View3D viewInklined = ActiveMdiChild as View3D;
			if (viewInklined == null) break;
			Brivelin.CyCore.ViewMap3D viewMapInklined = viewInklined.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapInklined == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapInklined.DisplayMode = DisplayMode.Inklined;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "DispFullFeatured":
			View3D viewFull = ActiveMdiChild as View3D;
			if (viewFull == null) break;
			Brivelin.CyCore.ViewMap3D viewMapFull = viewFull.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapFull == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapFull.DisplayMode = DisplayMode.FullFeatured;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "DispGTex":
			View3D viewGTex = ActiveMdiChild as View3D;
			if (viewGTex == null) break;
			Brivelin.CyCore.ViewMap3D viewMapGTex = viewGTex.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapGTex == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapGTex.DisplayMode = DisplayMode.GTex;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "DispHiddenLine":
			View3D viewHidden = ActiveMdiChild as View3D;
			if (viewHidden == null) break;
			Brivelin.CyCore.ViewMap3D viewMapHidden = viewHidden.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapHidden == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapHidden.DisplayMode = DisplayMode.HiddenLine;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Perspective or orthographic projection follows the state button's Checked value on a
		// left click.
		case "ViewOrtho":
			View3D viewOrtho = ActiveMdiChild as View3D;
			if (viewOrtho == null) break;
			Brivelin.CyCore.ViewMap3D viewMapOrtho = viewOrtho.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapOrtho == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				StateButtonTool viewOrthoButton = item as StateButtonTool;
				if (viewOrthoButton == null) break;
				viewMapOrtho.IsOrtho = viewOrthoButton.Checked;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// A left click copies the button state into InternalLightsOn. A right click opens the
		// sun-and-moon properties of the view's BView3D and applies them to the view map only when
		// the dialog returns OK.
		case "InternalLights":
			View3D view3DInternal = ActiveMdiChild as View3D;
			if (view3DInternal == null) break;
			Brivelin.CyCore.ViewMap3D viewMapInternal = view3DInternal.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapInternal == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				StateButtonTool internalLightsButton = item as StateButtonTool;
				if (internalLightsButton == null) break;
				viewMapInternal.InternalLightsOn = internalLightsButton.Checked;
			}
			else if (mouseButton == MouseButtons.Right)
			{
				BView3D bView3D = viewMapInternal.ViewFoil as BView3D;
				if (bView3D == null) break;

				SunAndMoonData sunAndMoonData = bView3D.SunAndMoonProps;

				if (sunAndMoonData == null || sunAndMoonData.ShowDialog() != DialogResult.OK) break;

				sunAndMoonData.ApplyToViewMap(viewMapInternal);
			}
			break;

		// The background keys set BackgroundMode on the active 3D view map in the same way the
		// display keys set DisplayMode, including the menu image update.
		case "BackPic":
			View3D viewBackPic = ActiveMdiChild as View3D;
			if (viewBackPic == null) break;
			Brivelin.CyCore.ViewMap3D viewMapBackPic = viewBackPic.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapBackPic == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapBackPic.BackgroundMode = BackgroundMode.BackPic;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "BackPicTile":
			View3D viewPicTile = ActiveMdiChild as View3D;
			if (viewPicTile == null) break;
			Brivelin.CyCore.ViewMap3D viewMapPicTile = viewPicTile.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapPicTile == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapPicTile.BackgroundMode = BackgroundMode.BackPicTile;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "BackPicCenter":
			View3D viewCenter = ActiveMdiChild as View3D;
			if (viewCenter == null) break;
			Brivelin.CyCore.ViewMap3D viewMapCenter = viewCenter.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapCenter == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapCenter.BackgroundMode = BackgroundMode.BackPicCenter;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "BackPicEnvironment":
			View3D viewEnv = ActiveMdiChild as View3D;
			if (viewEnv == null) break;
			Brivelin.CyCore.ViewMap3D viewMapEnv = viewEnv.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapEnv == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapEnv.BackgroundMode = BackgroundMode.Environment;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "BackColor":
			View3D viewBackColor = ActiveMdiChild as View3D;
			if (viewBackColor == null) break;
			Brivelin.CyCore.ViewMap3D viewMapBackColor = viewBackColor.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapBackColor == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapBackColor.BackgroundMode = BackgroundMode.Color;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "BackGradient":
			View3D viewBackGradient = ActiveMdiChild as View3D;
			if (viewBackGradient == null) break;
			Brivelin.CyCore.ViewMap3D viewMapBackGradient = viewBackGradient.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapBackGradient == null) break;
			if (mouseButton == MouseButtons.Left)
			{
				viewMapBackGradient.BackgroundMode = BackgroundMode.Gradient;

				if (item.OwnerIsMenu && item.OwningMenu != null)
					item.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = item.SharedProps.AppearancesSmall.Appearance.Image;
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// A left click opens the popup of display modes. A right click opens the BView3D's view
		// settings dialog and applies it to the ViewMap3D only on OK.
		case "DisplayMode":
			if (mouseButton == MouseButtons.Left)
			{
				PopupMenuTool displayModePopup = item as PopupMenuTool;
				if (displayModePopup == null) break;
				displayModePopup.ShowPopup();
			}
			else if (mouseButton == MouseButtons.Right)
			{
				View3D display3D = ActiveMdiChild as View3D;
				if (display3D == null) break;
				BView3D bViewDisplay = display3D.ViewMap.ViewFoil as BView3D;
				if (bViewDisplay == null) break;

				Brivelin.CyCore.Settings.ViewSettings viewSettings = bViewDisplay.VisuProps;

				if (viewSettings == null || viewSettings.ShowDialog() != DialogResult.OK) break;

				viewSettings.ApplyToViewMap(display3D.ViewMap as Brivelin.CyCore.ViewMap3D);
			}
			break;

		// Same as DisplayMode, for the background popup, with the same view settings dialog on a
		// right click.
		case "BackgroundMode":
			if (mouseButton == MouseButtons.Left)
			{
				PopupMenuTool backgroundModePopup = item as PopupMenuTool;
				if (backgroundModePopup == null) break;
				backgroundModePopup.ShowPopup();
			}
			else if (mouseButton == MouseButtons.Right)
			{
				View3D view3DBackg = ActiveMdiChild as View3D;
				if (view3DBackg == null) break;

				BView3D bView3DBackg = view3DBackg.ViewMap.ViewFoil as BView3D;
				if (bView3DBackg == null) break;

				Brivelin.CyCore.Settings.ViewSettings viewSettings = bView3DBackg.VisuProps;

				if (viewSettings == null || viewSettings.ShowDialog() != DialogResult.OK) break;

				viewSettings.ApplyToViewMap(view3DBackg.ViewMap as Brivelin.CyCore.ViewMap3D);
			}
			break;

		// Runs for any mouse button. It takes a viewpoint from the current 3D camera and opens its
		// dialog, refreshing the document UI only when the user confirms with OK.
		case "AddViewPoint":
			{
				View3D viewTool = ActiveMdiChild as View3D;
				if (viewTool == null) break;
				Brivelin.CyCore.ViewMap3D viewMapTool = viewTool.ViewMap as Brivelin.CyCore.ViewMap3D;
				if (viewMapTool == null) break;
				Brivelin.CyCore.Graphics3D.BViewPoint obj = viewMapTool.ExtractViewPoint();
				if (obj != null && ((BaseObject)obj).ShowDialog(this) == DialogResult.OK)
					UpdateDocumentUI();
			}
			break;

		// Only a right click on the viewpoint combo continues, opening the viewpoint manager
		// through RemoveViewPoint.
		case "ViewPointCombo":
			if (mouseButton != MouseButtons.Right)
				break;
			goto case "RemoveViewPoint";

		// Runs for any mouse button. It opens the viewpoints handler for the active 3D view's
		// document and refreshes the document UI on OK.
		case "RemoveViewPoint":
			#region RemoveViewPoint Logic
			{
				View3D viewTool = ActiveMdiChild as View3D;
				if (viewTool == null || !(viewTool.ViewMap is Brivelin.CyCore.ViewMap3D))
					break;

				if (new ViewPointsHandler(viewTool.Document).ShowDialog() == DialogResult.OK)
					UpdateDocumentUI();
			}
			#endregion
			break;

		// Needs a graphic view and a document. It pushes a point-of-view placement tool, whose
		// prompt is a localized string, onto the active document's ToolStack.
		case "SetPointOfView":
			if (mouseButton == MouseButtons.Left)
			{
				if (view == null || !view.IsGraphicView || document == null)
					break;
				Tool povTool = new ToolPOV(document, view.ActiveFoil,
					ResourceHelper.GetString("strPlacingPOV"), null, Tool.ExclusiveMode.None);
				view.Document.ToolStack.Push(povTool, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;


		// A left click raytraces the active 3D view. A right click opens the raytrace settings of
		// its BView3D, and the dialog result is not used here.
		case "Raytrace":
			View3D viewRaytrace = ActiveMdiChild as View3D;
			if (viewRaytrace == null) break;
			Brivelin.CyCore.ViewMap3D viewMapRaytrace = viewRaytrace.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapRaytrace == null) break;
			if (mouseButton == MouseButtons.Left)
				viewMapRaytrace.Raytrace();
			else if (mouseButton == MouseButtons.Right)
			{
				BView3D bView3DRaytrace = viewMapRaytrace.ViewFoil as BView3D;
				if (bView3DRaytrace == null) break;

				RaytraceSettings raytraceSettings = bView3DRaytrace.RaytraceProps;

				if (raytraceSettings == null) break;

				raytraceSettings.ShowDialog();
			}
			break;

		// A left click pushes a rectangle-render tool for a 3D view. A right click jumps to
		// Raytrace, whose right branch opens the raytrace settings.
		case "RaytraceSection":
			if (mouseButton == MouseButtons.Left)
			{
				if (view == null || document == null || !(view is View3D))
					break;
				ToolRectRender toolRenderRect = new ToolRectRender(document, view.ActiveFoil);
				document.ToolStack.Push(toolRenderRect, true);

			}
			else if (mouseButton == MouseButtons.Right)
				goto case "Raytrace";
			break;

		// A left click starts the walkthrough in the 3D view map. A right click opens the
		// walkthrough settings of its BView3D.
		case "WalkthroughMode":
			View3D viewWalk = ActiveMdiChild as View3D;
			if (viewWalk == null) break;
			Brivelin.CyCore.ViewMap3D viewMapWalk = viewWalk.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (viewMapWalk == null) break;
			if (mouseButton == MouseButtons.Left)
				viewMapWalk.Walkthrough();
			else if (mouseButton == MouseButtons.Right)
			{
				BView3D bViewWalk = viewMapWalk.ViewFoil as BView3D;
				if (bViewWalk == null) break;

				WalkthroughSettings wtSettings = bViewWalk.WalkthroughProps;
				if (wtSettings == null) break;

				wtSettings.ShowDialog();
			}
			break;

		// A 3D child gets the render dialog and leaves the switch through the break inside the if.
		// Only when the active child is not a View3D does the code try View2D and open the bitmap
		// save dialog. Both dialogs are shown with designer, preview and attributes pages.
		case "SavePicture":
			View3D saveView3D = ActiveMdiChild as View3D;
			Brivelin.CyCore.ViewMap3D saveViewMap;
			if (saveView3D != null)
			{
				saveViewMap = saveView3D.ViewMap as Brivelin.CyCore.ViewMap3D;
				if (saveViewMap == null) break;

				if (mouseButton == MouseButtons.Left)
				{
					RenderHandler data = new RenderHandler(saveViewMap.View.Document);
					data.ShowDialog(this, DialogCreateFlags.DesignerPage
						| DialogCreateFlags.PreviewPage | DialogCreateFlags.AttributesPage);
				}
				else if (mouseButton == MouseButtons.Right) { }

				break;
			}

			View2D saveView2D = ActiveMdiChild as View2D;
			if (saveView2D == null) break;

			if (mouseButton == MouseButtons.Left)
			{
				SaveBitmapHandler data = new SaveBitmapHandler(saveView2D);
				data.ShowDialog(this, DialogCreateFlags.DesignerPage
					| DialogCreateFlags.PreviewPage | DialogCreateFlags.AttributesPage);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Both adjust keys call AECManager.AdjustBuildingView on the active 3D view map after a
		// left click: true for the top view and false for the side view.
		case "Adjust3DTopView":
			if (mouseButton != MouseButtons.Left) break;
			View3D adjustTopView3D = ActiveMdiChild as View3D;
			if (adjustTopView3D == null) break;
			Brivelin.CyCore.ViewMap3D adjustTopViewMap = adjustTopView3D.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (adjustTopViewMap == null) break;
			AECManager.AdjustBuildingView(true, adjustTopViewMap);
			break;

		case "AdjustSideView3D":
			if (mouseButton != MouseButtons.Left) break;
			View3D adjust3D = ActiveMdiChild as View3D;
			if (adjust3D == null) break;
			Brivelin.CyCore.ViewMap3D adjustViewMap = adjust3D.ViewMap as Brivelin.CyCore.ViewMap3D;
			if (adjustViewMap == null) break;
			AECManager.AdjustBuildingView(false, adjustViewMap);
			break;
		// A left click builds a shadow simulation tool and pushes it only if it reports
		// HasValidData. A right click jumps to InternalLights, whose right branch opens the
		// sun-and-moon dialog.
		case "ShadowSim":
			if (mouseButton == MouseButtons.Left)
			{
				if (view == null || document == null || !(view is View3D))
					break;

				ShadowSimTool shadowSimTool = new ShadowSimTool(document, view, view.ActiveFoil);

				if (!shadowSimTool.HasValidData)
					break;

				document.ToolStack.Push(shadowSimTool, true);
			}
			else if (mouseButton == MouseButtons.Right)
				goto case "InternalLights";

			break;

		// ReplaceMaterial and ReplaceTexture push the same tool type with a different localized
		// prompt. The final flag is false here and true for textures.
		case "ReplaceMaterial":
			View3D viewReplace = ActiveMdiChild as View3D;
			if (viewReplace == null || !(viewReplace.ViewMap is Brivelin.CyCore.ViewMap3D))
				break;
			if (mouseButton == MouseButtons.Left)
			{
				Tool toolReplace = new ToolReplaceMaterial(viewReplace.Document,
					viewReplace.ActiveFoil, ResourceHelper.GetString("strReplaceMaterial"),
					null, Tool.ExclusiveMode.None, false);
				viewReplace.Document.ToolStack.Push(toolReplace, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		case "ReplaceTexture":
			View3D viewReplaceTex = ActiveMdiChild as View3D;
			if (viewReplaceTex == null || !(viewReplaceTex.ViewMap is Brivelin.CyCore.ViewMap3D))
				break;
			if (mouseButton == MouseButtons.Left)
			{
				Tool toolReplaceTex = new ToolReplaceMaterial(viewReplaceTex.Document,
					viewReplaceTex.ActiveFoil, ResourceHelper.GetString("strReplaceTexture"),
					null, Tool.ExclusiveMode.None, true);
				viewReplaceTex.Document.ToolStack.Push(toolReplaceTex, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// Pushes a material-editing tool on the active 3D view's document.
		case "EditMaterial":
			View3D view3DEdit = this.ActiveMdiChild as View3D;
			if (view3DEdit == null || !(view3DEdit.ViewMap is Brivelin.CyCore.ViewMap3D))
				break;
			if (mouseButton == MouseButtons.Left)
			{
				Tool toolEdit = new ToolEditMaterial(view3DEdit.Document, view3DEdit.ActiveFoil,
					ResourceHelper.GetString("strEditMaterial"), null, Tool.ExclusiveMode.None);
				view3DEdit.Document.ToolStack.Push(toolEdit, true);
			}
			else if (mouseButton == MouseButtons.Right) { }
			break;

		// These keys, mostly menus and containers, do nothing themselves; the click then reaches
		// HandleGUIChecked unless the tool is a popup.
		case "MDIWindowList":
		case "FileMenu":
		case "PrintPreview":
		case "EditMenu":
		case "ViewMenu":
		case "ZoomMenu":
		case "Settings":
		case "Customize":
		case "WindowMenu":
		case "SectionViewHow2":
		case "HelpMenu":
		case "Tools":
			break;

		// Keys with no case go through a chain of handlers in a fixed order. The first one that
		// returns true ends the method without HandleGUIChecked, so a key matched by an earlier
		// handler never reaches the later ones.
		default:
			if (HandleGUIInterfaceSwitching(clickedTool))
				return;

			if (HandleModeTools(clickedTool, mouseButton))
				return;

			if (HandleMoveBy(clickedTool as StateButtonTool))
				return;

			if (HandleMoveTo(clickedTool))
				return;

			if (HandleSetCursorPos(clickedTool, mouseButton))
				return;

			if (HandleMetricPopupMenu(clickedTool))
				return;

			// A second HandleModeTools overload that takes only the tool, tried after the
			// button-aware overload and the other handlers.
			if (HandleModeTools(clickedTool))
				return;

			// A click on ToolStackMenu itself ends the method here.
			if (item.Key == "ToolStackMenu")
				return;

			// For an item owned by the ToolStackMenu popup or the GuideLine2D popup, a right click
			// returns; a left click on such an item continues.
			if (item.OwnerIsMenu)
			{
				if ((item.Owner as PopupMenuTool).Key == "ToolStackMenu" ||
					(item.Owner as PopupMenuTool).Key == "GuideLine2D")
				{
					if (mouseButton == MouseButtons.Right)
						return;
				}
			}

			// Clears sLastUsedTool before HandleResultTools runs for any remaining unmatched tool.
			sLastUsedTool = string.Empty;

			HandleResultTools(item, mouseButton);
			break;
	}

	// Every click that leaves the switch normally passes through here, including the ones reached
	// by goto case. The clicked tool's checked state is handled unless the tool is a popup menu.
	if (!(item is PopupMenuTool))
		HandleGUIChecked(item);
}

#endregion Private Methods
}
}
