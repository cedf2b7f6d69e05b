using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;

using Brivelin.CyCore;
using Brivelin.CyCore.IO;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.Manager;
using Brivelin.CyCore.PlugIns;
using Brivelin.CyCore.UI;
using Brivelin.CyCore.Update;
using Brivelin.DalbeNia;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Update;
using Brivelin.CyUtil.Windows.Forms;
using Brivelin.CyVisu;

using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen
{
	public partial class MDIParent : Form, IMDIParent
	{
		#region Static members
		#region OptimizeFootprint
		/// <summary>
		/// Forces a garbage collection to reduce the memory footprint.
		/// </summary>
		private static void OptimizeFootprint(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				// Any failure of the collection is swallowed, so the timer keeps running.
				GC.Collect();
			}
			catch (Exception)
			{
			}
		}
		#endregion // OptimizeFootprint
		#endregion // Static members

		#region Event handlers
		#region MDIParent_Load
		/// <summary>
		/// Handles the Load event of the MDIParent window.  All tools, views, etc. are loaded here.
		/// </summary>
		private void MDIParent_Load(object sender, EventArgs e)
		{
			string	strFileInCmdLine	= null;
			// The m_isLoading flag makes MDIParent_LayoutChanged return early while startup runs. The
			// finally block at the end of this method clears it, so a failure partway through
			// cannot leave it set.
			m_isLoading = true;

			// Initialize all the static things that need to be done when an instance of CyFoil Designer is started for the first time.
			SystemConfig.Initialize(this);

			Application.InitializeCoreTools();
			
			#region Initialize plugins
			// Load and initialize plugins.
			Application.InitializePlugIns();				
			#endregion // Initialize plugins

			InitializeDocumentViewer();

			// Load any plugin windows.
			InitializePlugInWindows();

			// Now that all the plugins have been loaded, initialize the options for 
			// each of them with the global config item.  Plugin can still override this
			// by reading their own custom config item.
			Application.ReadGlobalDefaults();

			// Initialize the IOManager's supported file type information.
			IOManager.UpdateSupportedFileTypes();

			// The catalogue pane's folders, under the catalogue path of the registered file types.
			InitCatalogDirectories();
				
			// Attach events to the document viewer.
			AttachDocViewerEvents();

			// The first tool of the group is checked as the default state, but only when the group
			// has at least one tool and that tool is a StateButtonTool.
			StateButtonTool	sbtZoomWindow	= _toolsMenuButton?.Tools?.Count > 0 ? _toolsMenuButton.Tools[0] as StateButtonTool : null;
			if (sbtZoomWindow != null)
				sbtZoomWindow.Checked = true;

			// The first tool of the group is checked as the default state, but only when the group
			// has at least one tool and that tool is a StateButtonTool.
			StateButtonTool	sbtView			= _modificationCategoriesButton?.Tools?.Count > 0 ? _modificationCategoriesButton.Tools[0] as StateButtonTool : null;
			if (sbtView != null)
				sbtView.Checked = true;
			
			// Initialize the UI.
			InitializeUI();	

			// Hide any empty toolbars.
			foreach (UltraToolbar tbs in utmMDIParentManagerBasis.Toolbars)
			{
				// This runs after InitializeUI, so tools added there count toward the toolbar's
				// tool total.
				if (tbs.Tools.Count == 0)
					tbs.Visible = false;
			}
			
			// Now do things that require the user interface to be initialized.
			PostInitializeUI();

			// These things just need to be done once.
			utmMDIParentManagerBasis.Style				= Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
			// The handler is attached once, here in Load, so it does not fire more than once per
			// toolbar change.
			utmMDIParentManagerBasis.ToolbarModified	+= new Infragistics.Win.UltraWinToolbars.ToolbarModifiedEventHandler(ultraToolbarsManager1_ToolbarModified);
			
			try
			{
				// Check if the user passed in any files on the command line.
				string[]	args			= Environment.GetCommandLineArgs();
				ArrayList	fileArray		= new ArrayList();
				foreach (string file in args)
				{
					// Arguments that start with '-' or '/' are treated as switches and skipped.
					if (file[0] == '-' || file[0] == '/') continue;
					// The executable's own path is skipped; the comparison ignores case. Paths
					// that do not exist on disk are also dropped here.
					if ((String.Compare(file, System.Windows.Forms.Application.ExecutablePath, true) == 0) || (!File.Exists(file))) continue;
					fileArray.Add(file);
				}

				strFileInCmdLine = null;
				foreach (string file in fileArray)
				{
					// If the IOManager is not initialized, no command-line file is opened.
					if (IOManager.IsInitialized == false) break;
					// Only the first file that the 2D foil type supports is opened. All later
					// files are ignored.
					if (IOManager.IORegistry[CyFileType.Cy2DFoil].IsSupportedFileType(file))
					{
						strFileInCmdLine = file;
						break;
					}
				}

				// Open the command line file if there was one.
				if (strFileInCmdLine != null)
				{
					try
					{
						// A failure to open is logged only, so the rest of startup (UI update,
						// hiding ribbon groups, saving config) still runs.
						Application.DocManager.OpenDocument(strFileInCmdLine);
					}
					catch (Exception ex)
					{
						Logging.Log(this, ex);
					}
				}
				UpdateUI();

				// Hide any empty ribbon groups.
				foreach (RibbonTab rtb in utmMDIParentManagerBasis.Ribbon.Tabs)
				{
					// A ribbon group with no tools is hidden. Groups that do have tools are made
					// visible again.
					foreach (RibbonGroup grp in rtb.Groups)
						grp.Visible = grp.Tools.Count > 0;
				}

				SaveFoilConfigSettings(false);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{			
				m_isLoading = false;
			}
		}
		#endregion // MDIParent_Load
		#region MDIParent_LayoutChanged
		/// <summary>
		/// Handles the LayoutChanged event of the MDIParent.
		/// </summary>
		private void MDIParent_LayoutChanged(object sender, LayoutEventArgs e)
		{
			// Layout events raised while MDIParent_Load is still running are ignored.
			if (m_isLoading)
				return;

			// This code should only get called once.
			if (m_startupDone == false && e.AffectedProperty == "Visible")
			{
				try
				{
					// Make the splash form owned by us.  Apparently if you don't do
					// this, it remains on top of all forms.
					if (SplashScreen.SplashForm != null)
						SplashScreen.SplashForm.Owner = this;

					// Activate ourself to make us the top window.
					this.Activate();
					// Make the splash form go away if it isn't already.
					SplashScreen.CloseForm();

					// Report any problems that occured in the plugins while trying to load.
					Application.ReportPlugInsLoadErrors();
					LicenseExpiredDialog.ReportPlugInsExpired();

					// Check for any news since we last checked.  Don't check on the time elapsed since
					// the news has been available since it is likely the user was there and saw it
					// but didn't want to dismiss it yet.
					if (UpdateManager.NewsAvailable)
					{
						UpdateManager.CheckForNews(true);
						if (UpdateManager.Options.ShouldShowNews)
							Updater.ShowNews(true);
					}

					// Show any plugins that are configured to be shown when the app starts up.
					Application.ShowStartupPlugIns();

				}
				finally
				{
					// This is set in a finally block, so the startup block (splash close, plug-in
					// error reports, news, startup plug-ins) runs at most once, even if one of its
					// steps throws.
					m_startupDone = true;
				}
			}
		}
		#endregion // MDIParent_LayoutChanged
		#region MDIParent_Closing
		/// <summary>
		/// Handles the Closing event of the MDIParent window.
		/// </summary>
		private void MDIParent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// First give the plug-ins one last chance to cancel the application close.
			CancelEventArgs	args	= new CancelEventArgs(false);
			// The plug-ins are asked first. If any of them cancels, OnMdiParentClosing is not
			// called and the settings are not saved.
			Application.NotifyPlugInsApplicationClosing(args);
			if (args.Cancel)
			{
				e.Cancel = args.Cancel;
				return;
			}
				
			
			// OnMdiParentClosing may set e.Cancel itself. App settings are saved only when the
			// close actually goes ahead.
			Application.OnMdiParentClosing(e);
			if (e.Cancel)
				return;

			// Save all settings for the main app.
			saveToolbarsAndToolbarManagerState();
		}
		#endregion // MDIParent_Closing
		#region MDIParent_Closed
		/// <summary>
		/// Handles the Closed event of the MDIParent window.
		/// </summary>
		private void MDIParent_Closed(object sender, System.EventArgs e)
		{
			// Exit ends the message loop for every open form, not just this one.
			System.Windows.Forms.Application.Exit();
		}
		#endregion // MDIParent_Closed
		#region MDIParent_DragEnter
		/// <summary>
		/// Handles a drag object entering a bound area. This is fired when the mouse pointer crosses into the area of a 
		/// control that is bound as a potential drop target.
		/// </summary>
		private void MDIParent_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{	
			string	file	= Util.GetDragDropFileName(e.Data);
			try
			{
				// Only files the 2D foil type supports show the copy cursor. Anything else shows
				// no drop effect.
				if (IOManager.IORegistry[CyFileType.Cy2DFoil].IsSupportedFileType(file))
					e.Effect	= DragDropEffects.Copy;
				else
					e.Effect	= DragDropEffects.None;
			}
			catch
			{
				// If the support check throws, the drag is treated as having no file.
				file = null;
			}
			finally
			{
				m_draggedFile	= String.IsNullOrEmpty(file) ? null : file;
			}
		}
		#endregion // MDIParent_DragEnter
		#region MDIParent_DragDrop
		/// <summary>
		/// Handles a drag and drop operation. This is fired when something dropped in a target control's bounds.
		/// </summary>
		private void MDIParent_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (String.IsNullOrEmpty(m_draggedFile))
				m_draggedFile	= null;
			try
			{
				// A null or empty name is passed on as null.
				Application.DocManager.OpenDocument(m_draggedFile);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				// The name is cleared after every drop, so a later drop cannot reuse it.
				m_draggedFile	= null;
			}
		}
		#endregion // MDIParent_DragDrop
	
		#region UndoPopup_Opened
		/// <summary>
		/// Handles the Opened event of the undo popup.
		/// </summary>
		private void UndoPopup_Opened(object sender, System.EventArgs e)
		{
			// Clearing first means a selection left over from an earlier hover does not show when
			// the popup opens again.
			_listBox1.ClearSelected();

			if (_listBox1.Items.Count > 0)
			{
				// The newest entry, row 0, is preselected, so the label reads as a single action.
				// An empty list shows no text.
				_listBox1.SetSelected(0, true);
				_textBox1.Text		= ResourceHelper.GetString("strUndoOneAction");
			}
			else 
				_textBox1.Text = "";
		}
		#endregion // UndoPopup_Opened
		#region UndoPopup_Closing
		/// <summary>
		/// Handles the Closing event of the undo popup.
		/// </summary>
		private void UndoPopup_Closing(object sender, System.EventArgs e)
		{
			_listBox1.ClearSelected();
		}
		#endregion // UndoPopup_Closing
		#region undoListBox_MouseDown
		/// <summary>
		/// Handles the MouseDown event of the undoListBox.
		/// </summary>
		private void undoListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			// Undo is called once per selected row: with three rows selected, undo runs three times.
			int	count	= _listBox1.SelectedIndices.Count;
			for (int i = 0; i < count; ++i)
				Application.ActiveFoil.Document.DocUndoManager.Undo();

			// Close the undo popup.
			((PopupControlContainerTool)utmMDIParentManagerBasis.Tools["undo"]).ClosePopup();
		}
		#endregion // undoListBox_MouseDown
		#region undoListBox_MouseMove
		/// <summary>
		/// Handles the MouseMove event of the undoListBox.
		/// </summary>
		private void undoListBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_listBox1.ClearSelected();
			// Every row from the top down to the one under the pointer is selected. If the pointer
			// is below the last row, the loop never breaks and all rows end up selected.
			for (int i = 0; i < _listBox1.Items.Count; ++i)
			{
				_listBox1.SetSelected(i, true);
				if (_listBox1.GetItemRectangle(i).Contains(e.X, e.Y))
					break;
			}

			// One selected row uses the single-action text. Any other count uses the count
			// followed by the plural text, for example "3 " plus the plural string.
			if (_listBox1.SelectedItems.Count == 1)
				_textBox1.Text		= ResourceHelper.GetString("strUndoOneAction");
			else
				_textBox1.Text		= String.Format("{0} {1}", _listBox1.SelectedItems.Count, 
					ResourceHelper.GetString("strUndoNActions"));
		}
		#endregion // undoListBox_MouseMove
		
		#region RedoPopup_Opened
		/// <summary>
		/// Handles the Opened event of the redo popup.
		/// </summary>
		private void RedoPopup_Opened(object sender, System.EventArgs e)
		{
			_listBox2.ClearSelected();

			if (_listBox2.Items.Count > 0)
			{
				// The newest entry, row 0, is preselected, so the label reads as a single action.
				// An empty list shows no text.
				_listBox2.SetSelected(0, true);
				_textBox2.Text		= ResourceHelper.GetString("strRedoOneAction");
			}
			else 
				_textBox2.Text = "";
		}
		#endregion // RedoPopup_Opened
		#region RedoPopup_Closing
		/// <summary>
		/// Handles the Closing event of the redo popup.
		/// </summary>
		private void RedoPopup_Closing(object sender, System.EventArgs e)
		{
			_listBox2.ClearSelected();
		}
		#endregion // RedoPopup_Closing
		#region redoListBox_MouseDown
		/// <summary>
		/// Handles the MouseDown event of the redoListBox.
		/// </summary>
		private void redoListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			// Redo is called once per selected row: with three rows selected, redo runs three times.
			int	count	= _listBox2.SelectedIndices.Count;
			for (int i = 0; i < count; ++i)
				Application.ActiveFoil.Document.DocUndoManager.Redo();

			// Close the redo popup.
			((PopupControlContainerTool)utmMDIParentManagerBasis.Tools["redo"]).ClosePopup();
		}
		#endregion // redoListBox_MouseDown
		#region redoListBox_MouseMove
		/// <summary>
		/// Handles the MouseMove event of the redoListBox.
		/// </summary>
		private void redoListBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_listBox2.ClearSelected();
			// Every row from the top down to the one under the pointer is selected. If the pointer
			// is below the last row, all rows end up selected.
			for (int i = 0; i < _listBox2.Items.Count; ++i)
			{
				_listBox2.SetSelected(i, true);
				if (_listBox2.GetItemRectangle(i).Contains(e.X, e.Y))
					break;
			}

			if (_listBox2.SelectedItems.Count == 1)
				_textBox2.Text		= ResourceHelper.GetString("strRedoOneAction");
			else
				_textBox2.Text		= String.Format("{0} {1}", _listBox2.SelectedItems.Count, 
					ResourceHelper.GetString("strRedoNActions"));
		}
		#endregion // redoListBox_MouseMove

		#region MDIParent_ActiveViewChanged
		/// <summary>
		/// Fired after the active mdi child has changed and before the UI has been updated.
		/// </summary>
		private void MDIParent_ActiveViewChanged(object sender, EventArgs e)
		{
			// If the active child is neither a View3D nor a View2D, the section-view and 3D output
			// states stay as they were. Plug-ins are still notified below.
			View3D	view3D	= ActiveMdiChild as View3D;
			ToolBase sbtSectionView = FindStateButtonTool(_windowBar.Tools, "NewSectionView");
			if (view3D != null)
			{
				ViewMap3D	map3d = view3D.ViewMap as ViewMap3D;
				UpdateViewToolsState(true, map3d);

				// A new section view is disabled while a 3D view is active and enabled while a 2D
				// view is active.
				if (sbtSectionView != null)
					sbtSectionView.SharedProps.Enabled = false;

				// Enable the Output Menu
				PopupMenuTool	tlsOutput	= _mainMenubar.Tools["OutputMenu"] as PopupMenuTool;	
				if (tlsOutput != null)
				{
					PopupMenuTool out3d	= tlsOutput.Tools["3DOutput"] as PopupMenuTool;
					if (out3d != null)
						out3d.SharedProps.Enabled = true;
				}
			}
			else if (ActiveMdiChild is View2D)
			{
				UpdateViewToolsState(false, null);
				if (sbtSectionView != null)
					sbtSectionView.SharedProps.Enabled = true;

				// Disable the Output Menu
				PopupMenuTool	tlsOutput	= _mainMenubar.Tools["OutputMenu"] as PopupMenuTool;	
				if (tlsOutput != null)
				{
					PopupMenuTool out3d	= tlsOutput.Tools["3DOutput"] as PopupMenuTool;
					if (out3d != null)
						out3d.SharedProps.Enabled = false;
				}
			}
			
			// Now allow the plug-ins a chance to do the same thing.
			Application.OnMdiChildActivate(ActiveMdiChild as IView);
		}
		#endregion // MDIParent_ActiveViewChanged

		#region AddMRUFile
		/// <summary>
		/// Adds the document file to the most recently used list.
		/// </summary>
		/// <param name="doc">Document to be added to the MRU list.</param>
		private void AddMRUFile(Document doc)
		{
			// A document with no file name cannot go into the list, so it is skipped.
			if (doc == null || String.IsNullOrEmpty(doc.DocumentFileName))
				return;

			ListTool tlMRUFiles = utmMDIParentManagerBasis.Tools["MRUFiles"] as ListTool;
			if (tlMRUFiles == null || tlMRUFiles.ListToolItems == null)
				return;

			try
			{
				string	fileName	= doc.DocumentFileName;
				string	caption		= Path.GetFileName(fileName);
				// If the file is already in the list, then remove it so we
				// can insert it at the front again.
				if (tlMRUFiles.ListToolItems.Exists(fileName))
					tlMRUFiles.ListToolItems.Remove(tlMRUFiles.ListToolItems[fileName]);
				tlMRUFiles.ListToolItems.Insert(0, fileName, caption);
			}
			catch (Exception ex)
			{
				// A failure while updating the list is logged and does not stop the open or save.
				Logging.Log(this, ex);
			}
		}
		#endregion // AddMRUFile
		#region DocumentOpened
		/// <summary>
		/// Performs actions to be taken when a document is opened.  Mainly just updates 
		/// the MRU list but any actions taken when a document is opened should occur here.
		/// </summary>
		/// <param name="e">Document arguments containing arguments for the document event.</param>
		private void DocumentOpened(DocumentEventArgs e)
		{
			// A null argument is ignored.
			if (e == null)
				return;

			AddMRUFile(e.Document);
			ActivateToolboxItem(_documentViewer);
			// Make sure the child gets the focus.
			ActiveMdiChild.Focus();
		}
		#endregion // DocumentOpened
		#region DocumentSaved
		/// <summary>
		/// Performs actions to be taken when a document is saved.  Mainly just updates the MRU list
		/// but any actions taken when a document is saved should occur here.
		/// </summary>
		/// <param name="e">Document arguments containing arguments for the document event.</param>
		private void DocumentSaved(DocumentEventArgs e)
		{
			if (e == null)
				return;

			AddMRUFile(e.Document);
		}
		#endregion // DocumentSaved
		#endregion // Event handlers
	}
}
