/*
 * The main MDI frame of the application and its entry point. Main runs the startup sequence: it
 * deletes plug-ins listed for removal, checks the licence, initializes I/O, configuration, core,
 * updates and plug-ins, then builds one MDIParent and runs its message loop, finalizing plug-ins
 * when the loop ends. The constructor builds the designer controls, docking and library, then
 * finds each toolbar in the toolbars manager by its key and caches it and some of its tools in
 * fields. WndProc tracks WM_CLOSE in a flag, passes on display and DWM changes, and on the
 * registered interop message loads the scene file named by m_backgroundData and pushes a placement
 * tool onto the active document's tool stack. An exception escaping the message loop triggers an
 * emergency save of all documents and a dialog that lists the saved files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Printing;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Update;
using Brivelin.DalbeNia;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Licensing;
using Brivelin.CyUtil.Update;
using Brivelin.CyUtil.Win32;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;

using Infragistics;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;

namespace Brivelin.ZenlaFen
{
    /// <summary>
    /// This class is used to run the CAD in BELNOVEX3D.
    /// </summary>
    public partial class MDIParent : Form, IMDIParent
    {
        #region Fields 

        /// <summary>Indicates whether the application is processing a close request.</summary>
        private bool m_isClosing = false;

        /// <summary>MDI child window.</summary>
        private readonly ArrayList m_childrenListView;

        /// <summary>MDI document windows.</summary>
        private readonly ArrayList m_docsWindows;

        /// <summary>MDI windows.</summary>
        private readonly ArrayList m_mdiWindows;

        private readonly Hashtable m_menusById;

        private readonly Hashtable m_toolbarsById;

        /// <summary>List of windows created by this window.</summary>
        private readonly ArrayList m_windows;

        /// <summary>Position and size state information of this window.</summary>
        private ICyPersistFormProps m_posProps;

        private StringObjectDictionary m_selectedControlBarsById;

        private StringObjectDictionary m_selectedMenuBarsById;

        /// <summary>Set of visible toolbars.</summary>
        private StringObjectDictionary m_selectedToolBarsById;

        private StringObjectDictionary m_selectedWindowBarsById;

        private StringObjectDictionary m_selectedWizardBarsById;

        /// <summary>Toolbar list images.</summary>
        private ImageList m_toolbarListImages;

        /// <summary>Category right-click menu handler.</summary>
        private readonly ExplorerRightClickMenu m_catClick;

        /// <summary>Id of the registered viewer interop window message.</summary>
        private static int m_ribbonDescriptorID;

        /// <summary>Background pipe for data transfer between apps.</summary>
        private Brivelin.CyUtil.IO.ManagedPipe backgroundPipe_ = null;

        /// <summary>Background sender thread.</summary>
        private System.Threading.Thread backgroundSender_ = null;

        /// <summary>Path of the library item to place.</summary>
        private string m_backgroundData;

        /// <summary>ListView context menu handler.</summary>
        private readonly ExplorerListViewRightClickMenu m_listViewClick;

        /// <summary>Displays executable elements.</summary>
        private readonly ExplorerListViewRightClickPopMenu m_shortcutsClick;

        /// <summary>Benchmark timer</summary>
        private static System.Timers.Timer m_benchmarkTimer;

        /// <summary>
        /// Flag indicating whether or not this is the application's very first start-up (i.e. after an installation
        /// has been performed).
        /// </summary>
        private bool m_firstStartup;

        /// <summary>Indicates whether the toolbars and menus are shared.</summary>
        private bool m_isSystemProtected = false;

        /// <summary>The modified(*), untitled or persistent user name of the shared toolbars and menu file.</summary>
        private string m_barMenuShareName;

        /// <summary>Ribbon file</summary>
        private bool m_isRibbonFileExist = false;

        /// <summary>Ribbon group data.</summary>
        private readonly List<RibbonGroupData> m_ribbonDescriptorIds;

        private bool m_isLayoutLoaded;

        private string m_layoutFileName;

        private const int DEFAULT_ITEM_COUNT = 10;

        /// <summary>
        /// Flag indicating whether ToolTips should be shown over Render3dCtrl when appropriate (per button).
        /// </summary>
        private bool m_tooltipsEnabled = true;

        /// <summary>
        /// Timestamp of the time the print process of a foil was started. Used to determine the writer's prefered printing method.
        /// </summary>
        private string m_printStartTime = string.Empty;

        /// <summary>Print Document for printing current foil.</summary>
        private readonly PrintDocument m_printDocument = new PrintDocument();

        public readonly string MDIParentPath = "MDIParent";

        // file item to indicate that the current bar-menu has a ribbon file.
        private string m_ribbonFileMenuItem = "RibbonFile";

        #endregion Fields 

        #region Designer Fields 

        /// <summary>
        /// Container for designer-created components; Dispose disposes it only when disposing is
        /// true and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        internal UltraStatusBar _statusBar;
        /// <summary>
        /// These bar fields are not assigned by the designer but found by key in the constructor; a
        /// key absent from the toolbars manager leaves its field null.
        /// </summary>
        private UltraToolbar _mainMenubar;
        private UltraToolbar _standardBar;
        private UltraToolbar _windowBar;
        private UltraToolbar m_viewBar;
        private UltraToolbar _whatBar;
        private UltraToolbar _howBar;
        private UltraToolbar _plugInBar;
        private UltraToolbar _modificationBar;
        private UltraToolbar _plugInMenuBar;

        /// <summary>Select button.</summary>
        private StateButtonTool _selectButton;

        /// <summary>Tools button dropdown.</summary>
        private PopupMenuTool _toolsMenuButton;

        /// <summary>Modification Categories button dropdown.</summary>
        private PopupMenuTool _modificationCategoriesButton;

        /// <summary>
        /// Main status panel; StatusText reads and writes its text directly.
        /// </summary>
        private UltraStatusPanel _status;

        /// <summary>Status bar coordinates panels.</summary>
        private UltraStatusPanel _statusCoordX;
        /// <summary>
        /// Together with _statusCoordX, these panels take the three tab-separated parts written
        /// through StatusCoord.
        /// </summary>
        private UltraStatusPanel _statusCoordY;
        private UltraStatusPanel _statusCoordZ;

        /// <summary>Viewpoint combobox.</summary>
        private ComboBoxTool _viewPointCombo;

        private ImageList _imageList;
        private UltraTabbedMdiManager _tabbedMdiManager;
        private ListView _listView;
        private Brivelin.CyCatalog.Catalog _catalog;
        private Brivelin.DalbeNia.DocumentViewer _documentViewer;
        private ImageList _smallImages;
        private ListBox _listBox1;
        private TextBox _textBox1;
        private UltraGroupBox _groupBox1;
        private UltraGroupBox _groupBox2;
        private ListBox _listBox2;
        private TextBox _textBox2;
        private AutoHideControl _autoHideControl;
        private UltraDockManager _dockManager;
        private WindowDockingArea _windowDockingArea;
        private DockableWindow _dockableWindow1;
        private DockableWindow _dockableWindow2;
        private UnpinnedTabArea _unpinnedTabAreaLeft;
        private UnpinnedTabArea _unpinnedTabAreaRight;
        private UnpinnedTabArea _unpinnedTabAreaTop;
        private UnpinnedTabArea _unpinnedTabAreaBottom;
        private UltraToolbarsDockArea _toolbarsDockAreaLeft;
        /// <summary>
        /// Toolbars manager; the constructor walks its Toolbars to fill the bar fields, and its
        /// Tools collection holds the shared tool definitions that are hidden, renamed or removed
        /// there.
        /// </summary>
        private UltraToolbarsManager utmMDIParentManagerBasis;
        private UltraToolbarsDockArea _toolbarsDockAreaRight;
        private UltraToolbarsDockArea _toolbarsDockAreaTop;
        private UltraToolbarsDockArea _toolbarsDockAreaBottom;
        private ImageList _toolbarImages;

        #endregion Designer Fields 

        #region Methods 

        #region Constructors 

        public MDIParent()
        {
            // Must run first, because the toolbars manager, status panels and other controls used
            // below are created here.
            InitializeComponent();
            // Docking and library setup run before the readonly collections below are assigned, so
            // those lists are still null while these two calls run.
            InitializeDocking();
            InitializeLibrary();

            // Persists window position and size under the key "MainMDIParent", cascading above the
            // parent and bounded by the virtual screen, which spans all monitors.
            m_posProps = new CyPersistFormProps(this, CyPersistFormProps.PersistType.CascadeAboveParent,
                                                null, SystemInformation.VirtualScreen, true, "MainMDIParent");
            // Readonly collections can only be assigned here in the constructor; each starts
            // empty.
            m_childrenListView = new ArrayList();
            m_docsWindows = new ArrayList();
            m_mdiWindows = new ArrayList();
            m_toolbarsById = new Hashtable();
            m_menusById = new Hashtable();
            m_windows = new ArrayList();
            m_catClick = new ExplorerRightClickMenu();
            m_listViewClick = new ExplorerListViewRightClickMenu();
            m_shortcutsClick = new ExplorerListViewRightClickPopMenu();

            // The document menu ids that should be shown.
            m_ribbonDescriptorIds = new List<RibbonGroupData>();
            // Seeds the list with one ribbon group, built from m_documentRibbonGroupId in string
            // form.
            m_ribbonDescriptorIds.Add(new RibbonGroupData(m_documentRibbonGroupId.ToString()));

            // Matches each toolbar by its Key; keys not listed are ignored, and a second toolbar
            // with the same key would overwrite the field set by the first.
            foreach (UltraToolbar tool in utmMDIParentManagerBasis.Toolbars)
            {
                switch (tool.Key)
                {
                    case "MainMenubar":
                        _mainMenubar = tool;
                        break;
                    case "Standard":
                        _standardBar = tool;
                        break;
                    case "Window":
                        _windowBar = tool;
                        break;
                    case "What":
                        _whatBar = tool;
                        // The as casts yield null when a tool with that key has another tool type,
                        // so these button fields can be null.
                        _selectButton = _whatBar.Tools["Select"] as StateButtonTool;
                        _toolsMenuButton = _whatBar.Tools["Tools"] as PopupMenuTool;
                        break;
                    case "How":
                        _howBar = tool;
                        break;
                    case "View3D":
                        m_viewBar = tool;
                        // Disables the 3D view tools in order and stops at the viewpoint combo, so
                        // tools after it keep their state; e.g. with the combo third of five
                        // tools, tools one to three are disabled and four and five are untouched.
                        foreach (ToolBase currentTool in m_viewBar.Tools)
                        {
                            currentTool.SharedProps.Enabled = false;
                            if (currentTool.Key == "ViewPointCombo")
                            {
                                _viewPointCombo = (ComboBoxTool)currentTool;
                                if (_viewPointCombo == null)
                                {
                                    break;
                                }
                                // Gives the combo a new, empty ValueList in place of whatever list
                                // the designer set.
                                _viewPointCombo.ValueList = new ValueList();
                                break;
                            }
                        }
                        break;
                    case "PlugIn":
                        _plugInBar = tool;
                        break;
                    case "Modification":
                        _modificationBar = tool;
                        _modificationCategoriesButton = _modificationBar.Tools["ModificationCategories"] as PopupMenuTool;
                        break;
                    case "PlugInMenubar":
                        _plugInMenuBar = tool;
                        break;
                }
            }

            // Only when the manager defines MeasuringAngle are these four measurement tools
            // hidden; InstanceProps changes just the instances on the How bar, not the shared tool
            // definition.
            if (utmMDIParentManagerBasis.Tools.IndexOf("MeasuringAngle") >= 0)
            {
                _howBar.Tools["MeasuringDistancePolygon"].InstanceProps.Visible = DefaultableBoolean.False;
                _howBar.Tools["MeasuringAngle"].InstanceProps.Visible = DefaultableBoolean.False;
                _howBar.Tools["AngleMeasurementHow1"].InstanceProps.Visible = DefaultableBoolean.False;
                _howBar.Tools["MeasuringDistancePolygonText"].InstanceProps.Visible = DefaultableBoolean.False;
            }
            // Runs after the bar fields are set.
            UpdateTitleBar();

            // With no training videos URL the tool is removed from the manager entirely; otherwise
            // its caption is read from version resources, passing the current caption as the
            // default value.
            if (VersionResources.TrainingVideosUrl == null)
            {
                var index = utmMDIParentManagerBasis.Tools.IndexOf("TrainingVideos");
                if (index >= 0)
                {
                    utmMDIParentManagerBasis.Tools.RemoveAt(index);
                }
            }
            else
            {
                // ReadOpen and ReadClose bracket the single ReadValue call.
                VersionResources.ReadOpen();
                var text = VersionResources.ReadValue("strWizardMenuBarVideos", utmMDIParentManagerBasis.Tools["TrainingVideos"].SharedProps.Caption);
                utmMDIParentManagerBasis.Tools["TrainingVideos"].SharedProps.Caption = text;
                VersionResources.ReadClose();
            }
        }

        #region ReleaseResources 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion ReleaseResources 

        #endregion Constructors 

        #region Interface Implementations 

        #region IMDIParent Members 

        #region PrintDocument 

        /// <summary>
        /// Documnent for printing via builtin printing.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get
            {
                return m_printDocument;
            }
        }

        #endregion PrintDocument 

        #region StatusBar 

        public string StatusText
        {
            get
            {
                // Reads and writes the main status panel with no parsing.
                return _status.Text;
            }
            set
            {
                _status.Text = value;
            }
        }

        #region StatusCoord 

        public string StatusCoord
        {
            get
            {
                // Joins the three panels with tabs so the getter's result can be passed back to
                // the setter; e.g. X "1.0", Y "2.0" and Z "3.0" give "1.0\t2.0\t3.0".
                return string.Format("{0}\t{1}\t{2}", _statusCoordX.Text, _statusCoordY.Text, _statusCoordZ.Text);
            }
            set
            {
                // Null or empty clears all three coordinate panels.
                if (string.IsNullOrEmpty(value))
                {
                    _statusCoordX.Text = string.Empty;
                    _statusCoordY.Text = string.Empty;
                    _statusCoordZ.Text = string.Empty;
                    return;
                }

                // Exactly three tab-separated parts fill X, Y and Z in order; any other count,
                // e.g. "12.5" or "1\t2", puts the whole text into the X panel and leaves Y and Z
                // unchanged.
                string[] coords = value.Split(new[] { '\t' });
                if (coords.Length == 3)
                {
                    _statusCoordX.Text = coords[0];
                    _statusCoordY.Text = coords[1];
                    _statusCoordZ.Text = coords[2];
                }
                else
                {
                    _statusCoordX.Text = value;
                }
            }
        }

        #endregion StatusCoord

        #endregion StatusBar 

        #endregion IMDIParent Members 

        #endregion Interface Implementations 

        #region Form Events 

        protected override void WndProc(ref Message m)
        {
            try
            {
                // The flag is true only while a WM_CLOSE is being handled, including during
                // base.WndProc, so closing handlers reached from there see IsApplicationClosing as
                // true; the finally resets it after every message, even when an exception is
                // thrown.
                m_isClosing = m.Msg == 0x0010; // WM_CLOSE

                // Base handling runs before the extra cases below, so the form has already
                // processed the message when they react.
                base.WndProc(ref m);

                switch (m.Msg)
                {
                    // Display and DWM composition changes are passed on to the system
                    // configuration after default handling.
                    case 0x007E: // WM_DISPLAYCHANGE
                        SystemConfig.OnDisplayChanged(this);
                        break;

                    case 0x031E: // WM_DWMCOMPOSITIONCHANGED
                        SystemConfig.OnDwmCompositionChanged();
                        break;
                }

                // m_ribbonDescriptorID is the message id registered in Main before the frame is
                // created; only wParam 1 is acted on, other values are ignored.
                if (m.Msg == m_ribbonDescriptorID)
                {
                    if (m.WParam.ToInt32() == 1)
                    {
                        // Needs an active view with a document and an active foil; otherwise the
                        // message is dropped without any effect.
                        var view = Brivelin.CyCore.Application.ActiveView;
                        if (view == null || view.Document == null || view.ActiveFoil == null)
                        {
                            return;
                        }

                        // Check to see if library item still exists.  If not, just return.
                        if (!File.Exists(m_backgroundData)) return;

                        try
                        {
                            // All running tools are aborted before the file is loaded, so a load
                            // failure below still leaves the stack aborted with no new tool
                            // pushed.
                            view.Document.ToolStack.AbortAllTools();

                            // Default tool type; it is replaced only when an info chunk is found
                            // and decodes successfully.
                            var toolType = typeof(ToolPlaceObject);
                            // A null result throws; the exception is caught below and logged as
                            // fatal rather than shown to the user.
                            var node = SceneManager.LoadSceneNode(m_backgroundData);
                            if (node == null)
                            {
                                throw new BaseInvalidOperationException(string.Format("Failed to load {0}!", m_backgroundData));
                            }
                            // Scans every non-visual chunk for the info chunk; if several match,
                            // the last one that decodes sets the tool type.
                            foreach (FileChunk chunk in node.NonVisualChunks)
                            {
                                if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                                {
                                    var info = CygFile.DecodeInfoChunk(chunk);
                                    if (info != null)
                                    {
                                        // Object types not listed keep the Unspecified category,
                                        // which is then also used as the key into
                                        // SpecializedToolTypes.
                                        IFileTypeCategory category = FileTypeCategory.Unspecified;
                                        switch (info.ObjectType)
                                        {
                                            case CygObjectType.MESH_OBJECT:
                                                category = IOManager.IOCategories[AECCategoryType.AEC_GEOMETRY_MESH];
                                                break;
                                            case CygObjectType.CYM_OBJECT:
                                                category = IOManager.IOCategories[AECCategoryType.AEC_CYM];
                                                break;
                                            case CygObjectType.LIB3D_OBJECT:
                                                category = IOManager.IOCategories[AECCategoryType.AEC_LIB3D];
                                                break;
                                            case CygObjectType.DYNAWIND_OBJECT:
                                                category = IOManager.IOCategories[AECCategoryType.AEC_DYNAWIND];
                                                break;
                                        }

                                        toolType = ToolPlaceObject.SpecializedToolTypes[category];
                                    }
                                }
                            }

                            // Uses generic mesh placement when no specialized type applies or the
                            // Control key is held while the message is handled; e.g. an item of a
                            // specialized type dropped with Ctrl still becomes a mesh object.
                            if (toolType == typeof(ToolPlaceObject) || (ModifierKeys & Keys.Control) != 0)
                            {
                                // Create a ToolPlaceObject tool with a BMeshObject
                                var tool = new ToolPlaceObject(new BMeshObject(view.Document, m_backgroundData), view.Document, view.ActiveFoil, ResourceHelper.GetString("strMeshObjectSingular"), Tool.ExclusiveMode.ExclusiveLock);
                                view.Document.ToolStack.Push(tool, true);
                            }
                            else
                            {
                                // Specialized tools are created by reflection through a (document,
                                // foil) constructor; file-based ones get the path through
                                // Initialize, and a result that is not a Tool is null, so nothing
                                // is pushed.
                                var tool = Activator.CreateInstance(toolType, new object[] { view.Document, view.ActiveFoil }) as Tool;
                                var fileTool = tool as IFileBasedTool;
                                if (fileTool != null)
                                {
                                    fileTool.Initialize(m_backgroundData);
                                }
                                if (tool != null)
                                {
                                    view.Document.ToolStack.Push(tool, true);
                                }
                            }

                            // Setting and clearing TopMost raises the frame above other windows
                            // without leaving it permanently on top.
                            TopMost = true;
                            BringToFront();
                            TopMost = false;
                        }
                        catch (Exception ex)
                        {
                            // Errors in placement are logged as fatal and not rethrown, so the
                            // message loop keeps running.
                            Logging.Log(this, "WndProc - cyViewerInteropMessage", ex.Message, LoggingType.Fatal);
                        }
                        return;
                    }
                }
            }
            finally
            {
                m_isClosing = false;
            }
        }

        #endregion Form Events 

        #region Properties 

        /// <summary>
        /// True only during WndProc's handling of WM_CLOSE; at any other time it reads false.
        /// </summary>
        public bool IsApplicationClosing
        {
            get
            {
                return m_isClosing;
            }
        }

        #region ToolTipsEnabled 

        /// <summary>
        /// Gets whether ToolTips over Render3dCtrl should be shown when appropriate.
        /// </summary>
        internal bool ToolTipsEnabled
        {
            get
            {
                return m_tooltipsEnabled;
            }
        }

        #endregion ToolTipsEnabled 

        #endregion Properties 

        #endregion Methods 

        #region Static Methods
        /// <remarks>
        /// Each method that is called in Main() is responsible for doing the appropriate error handling for
        /// its exceptions.  This is important since the execution path may not make its way back into a valid
        /// try/catch block from which additional exception information can be displayed.
        /// </remarks>
        [STAThread]
        public static void Main(string[] args)
        {
            //start the Benchmary.
            m_benchmarkTimer = new System.Timers.Timer();
            // Fires OptimizeFootprint every 2000 ms; System.Timers.Timer raises Elapsed on a
            // thread-pool thread when no SynchronizingObject is set, and the static field keeps
            // the timer alive for the whole process.
            m_benchmarkTimer.Interval = 2000;
            m_benchmarkTimer.Elapsed += new System.Timers.ElapsedEventHandler(OptimizeFootprint);
            m_benchmarkTimer.Start();

            try
            {
                // remove expired plug ins (if any)
                var expiredPlugIns = RegistryAccess.GetStringRegistryValue("RemoveExpiredPlugIns", string.Empty);
                // The registry value holds file paths separated by ';'; the key is removed only
                // after every file was deleted, so any failure keeps it for the next start and is
                // only logged.
                if (!string.IsNullOrEmpty(expiredPlugIns))
                {
                    try
                    {
                        foreach (var plugIn in expiredPlugIns.Split(new[] { ';' }))
                        {
                            File.Delete(plugIn);
                        }
                        RegistryAccess.RemoveRegistryKey("RemoveExpiredPlugIns");
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(null, ex);
                    }
                }

                // Set the thread to use Single Thread Apartment model for COM objects
                // (only when [STAThread] has not: Mono throws for a started thread instead of answering false).
                if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA)
                    System.Threading.Thread.CurrentThread.TrySetApartmentState(System.Threading.ApartmentState.STA);

                // Subscribe to the unhandled exception handler for the application.
                System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler((new ActionHandlers()).OnThreadException);

                // Read in global configuration value.
                GlobalConfig.Initialize();
                VersionResources.Initialize();
                // Set to true when the licence check decides the application must close.
                var closeEvent = false;

                // Rhino Licensing
                LicenseHelper.InitializeLicensing(Brivelin.CyCore.Application.VersionID);
                // Unlicensed: the trial is initialized and the dialog shown; Cancel closes, and
                // otherwise the app still closes if it is unlicensed and the trial has expired.
                // Licensed but expiring soon: the dialog is shown and only Cancel closes.
                if (!LicenseHelper.IsLicensed("BelnovexPremiumV8"))
                {
                    LicenseHelper.InitializeTrial(Brivelin.CyCore.Application.AppGuid);
                    closeEvent = new RhinoTrialDialog().ShowDialog() == DialogResult.Cancel;
                    if (!closeEvent)
                    {
                        closeEvent = !LicenseHelper.IsLicensed("BelnovexPremiumV8") && LicenseHelper.HasExpired(Brivelin.CyCore.Application.AppGuid);
                    }
                }
                else if (LicenseHelper.IsExpiringSoon("BelnovexPremiumV8"))
                {
                    closeEvent = new RhinoTrialDialog().ShowDialog() == DialogResult.Cancel;
                }

                if (closeEvent)
                {
                    // No message loop is running yet, so returning from Main is what ends the
                    // process; the frame is never created.
                    System.Windows.Forms.Application.Exit();
                    return;
                }

                // Create Brivelin.CyUtil.IO manager.
                IOManager.Initialize();

                // Load the config file for the application.
                GlobalConfig.ReadExeConfigFile();

                // Core initialization follows I/O manager setup and loading of the exe config
                // file.
                Brivelin.CyCore.Application.Initialize();

                // Update handling runs only when the update manager reports it is available: an
                // online check with startup display or a local check, after which the app exits if
                // the update manager requests shutdown.
                UpdateManager.Initialize();
                if (UpdateManager.IsAvailable)
                {
                    Brivelin.CyCore.Application.Settings.AppendUpdateSettings();
                    if (UpdateManager.Options.ShouldCheckForUpdates)
                    {
                        UpdateManager.CheckForUpdates(true);
                        Updater.ShowUpdatesOnStartup();
                    }
                    else
                    {
                        UpdateManager.CheckLocally(true);
                    }

                    if (UpdateManager.ShutDownApp)
                    {
                        System.Windows.Forms.Application.Exit();
                        return;
                    }
                }

                // Startup Window
                SplashScreen.ShowSplashScreen();

                // Register the viewer interop window message
                m_ribbonDescriptorID = User32Api.RegisterWindowMessage("BriveLinCyViewerInterop");

                // Add any PlugIns from defined plugin directories
                Brivelin.CyCore.Application.CollectPlugIns();

                // Register basic object types with plugin loader
                Brivelin.CyCore.Application.RegisterCoreBaseObjectTypes();

                // Register basic object properties with plugin loader
                Brivelin.CyCore.Application.RegisterCoreBaseProperties();

                // Scene manager setup follows plug-in collection and registration of core object
                // types and properties.
                SceneManager.StartupInitialize();

                Brivelin.CyCore.Application.OnAppInitialized();
            }
            catch (Exception ex)
            {
                // Any startup failure is logged as fatal; a BaseUserException shows its localized
                // message, others a generic one, and Main returns without the frame and without
                // reaching FinalizePlugIns.
                Logging.Log(null, "Main", ex, LoggingType.Fatal);
                string str;
                var userException = ex as BaseUserException;
                if (userException != null)
                {
                    str = userException.LocalizedUserMessage;
                }
                else
                {
                    str = ResourceHelper.GetString("strFatalErrorApplicationExit");
                }

                MessageBox.Show(str, ResourceHelper.GetString("strFatalErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Exit application.
                System.Windows.Forms.Application.Exit();
                return;
            }

            try
            {
                // Visual styles are enabled before any frame control is created, which is required
                // for them to take effect; DoEvents then processes pending messages.
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.DoEvents();

                // The frame is built only after all startup initialization; menu bars are filled
                // from the saved layout before Run shows the form.
                var frame = new MDIParent();

                // Load the menu bar shared settings
                frame.filltheMenuBarsFromSavedLayout();
                System.Windows.Forms.Application.Run(frame);
            }
            catch (Exception ex)
            {
                // A failure escaping the message loop is logged twice, as fatal with its stack
                // trace and as an error dialog entry, before the emergency save runs.
                Logging.Log(null, ex.Message + ex.StackTrace, LoggingType.Fatal);
                Logging.Log(null, "MDIParent.Main", "Fatal Error - Closing Application", LoggingType.ErrorDialog);
                HandleSevereAppException(ex);
            }
            finally
            {
                // Runs after Run returns normally or after the severe exception handler finishes.
                Brivelin.CyCore.Application.FinalizePlugIns();
            }
        }

        /// <summary>Severe exception handler - saves all documents (into the tmp documents directory) and shows exception to user.</summary>
        private static void HandleSevereAppException(Exception ex)
        {
            // Without a document manager nothing is saved and no dialog is shown.
            var docMan = Brivelin.CyCore.Application.DocManager;
            if (docMan != null)
            {
                var saveList = docMan.EmergencySaveAllDocuments();
                string filenames = null;
                // Builds a newline-terminated list and skips null or empty names; e.g. saved files
                // "a" and "b" give "a\nb\n", and with none saved filenames stays null so the save
                // line is left out.
                foreach (var filename in saveList)
                {
                    if (!string.IsNullOrEmpty(filename))
                    {
                        filenames += filename + "\n";
                    }
                }

                // Header and body both start from the post-mortem string; the body then adds a
                // blank line, the save message with file names when present, and the exception
                // message string.
                var headerString = ResourceHelper.GetString("strPostMortemMessage");

                var message = ResourceHelper.GetString("strPostMortemMessage");
                message += "\n\n";

                if (!string.IsNullOrEmpty(filenames))
                {
                    message += ResourceHelper.GetString("strPostMortemSaveMessage");
                    message += filenames;
                }

                message += "\n" + ResourceHelper.GetString("strPostMortemExceptionMessage");
                // The dialog is modal, so Main's finally block runs only after the user closes it.
                var dlg = new ExceptionDialog(headerString, message);
                dlg.ShowDialog();
            }
        }
        #endregion Static Methods 
    }
}
