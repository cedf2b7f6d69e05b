using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.CyCore;

namespace Brivelin.ZenlaFen
{
    /// <summary>
    /// The designer part of the main window: its toolbars manager with the menus, toolbars and ribbon
    /// tabs that the other pieces look up by key, the status bar, the dock manager with the panes, and
    /// the tabbed MDI manager.
    /// </summary>
    public partial class MDIParent : Form, IMDIParent
    {
        /// <summary>
        /// The tools: key, kind (B button, S state button, P popup menu, L list, C combo box) and the
        /// keys of a popup's entries.
        /// </summary>
        private static readonly string[][] s_toolDefinitions =
        {
            new[] { "FileMenu", "P", "New", "Open", "Save", "SaveAs", "SaveAll", "Close", "DocumentProperties", "FileImport", "PrinterSetup", "Print", "MRUFiles", "Licensing", "Exit" },
            new[] { "EditMenu", "P", "Cut", "Copy", "Paste", "Delete", "GroupObjects", "UngroupObjects", "AssignProperties", "EditProperties" },
            new[] { "ViewMenu", "P", "ZoomMenu", "RefreshView", "New2DView", "New3DView", "FullscreenWalkthrough", "Adjust3DView", "StatusBar", "ToolTips", "ViewToolbars", "UserInterface", "Language" },
            new[] { "ZoomMenu", "P", "ZoomRect", "ZoomIn", "ZoomOut", "ZoomAll" },
            new[] { "UserInterface", "P", "UIRibbon", "UIToolBars" },
            new[] { "Settings", "P", "CommonSettings", "AppSettings", "VisuSettings" },
            new[] { "OutputMenu", "P", "2DFormats", "3DOutput", "BatchOutput", "CNC", "Reports" },
            new[] { "2DFormats", "P" }, new[] { "BatchOutput", "P" }, new[] { "CNC", "P" },
            new[] { "Reports", "P", "Lists", "Roombook" }, new[] { "Lists", "P" }, new[] { "Roombook", "P" },
            new[] { "3DOutput", "P", "SavePicture", "Raytrace" },
            new[] { "WindowMenu", "P", "TabbedMDI", "MDILayoutCascade", "MDILayoutHorizontalTile", "MDILayoutVerticalTile", "MDILayoutArrangeIcons" },
            new[] { "HelpMenu", "P", "HelpContent", "HelpIndex", "HelpFind", "TrainingVideos", "PlugInHelp", "HelpInfo" },
            new[] { "PlugInHelp", "P" },
            new[] { "ToolStackMenu", "P" },
            new[] { "Undo", "U" }, new[] { "Redo", "U" },
            new[] { "FileImport", "P" },
            new[] { "ViewToolbars", "P" },
            new[] { "Language", "P" },
            new[] { "Tools", "P" },
            new[] { "ModificationCategories", "P" },
            new[] { "DisplayMode", "P", "DispWire", "DispInklined", "DispFullFeatured", "DispGTex", "DispHiddenLine" },
            new[] { "BackgroundMode", "P", "BackColor", "BackPic", "BackPicTile", "BackPicCenter", "BackPicEnvironment", "BackGradient" },
            new[] { "MRUFiles", "L" },
            new[] { "ViewPointCombo", "C" },
            new[] { "StatusBar", "S" }, new[] { "ToolTips", "S" }, new[] { "UIRibbon", "S" }, new[] { "UIToolBars", "S" },
            new[] { "TabbedMDI", "S" }, new[] { "Grid", "S" }, new[] { "Snap", "S" }, new[] { "SnapOnObjects", "S" },
            new[] { "ShowLineWidth", "S" }, new[] { "ShowGuides", "S" }, new[] { "Select", "S" }, new[] { "SelectHow1", "S" }, new[] { "NewSectionView", "S" },
            new[] { "ViewOrtho", "S" }, new[] { "InternalLights", "S" },
            new[] { "DispWire", "S" }, new[] { "DispInklined", "S" }, new[] { "DispFullFeatured", "S" }, new[] { "DispGTex", "S" }, new[] { "DispHiddenLine", "S" },
            // The guide, measuring, dimension and text families of the What bar (popups replay their checked family) and
            // their How options, as the tool click switch names them; state buttons, so that the option chosen last starts again.
            new[] { "Guides", "P", "GuideLine", "GuideRange", "GuideRect", "GuideCircle", "GuideEllipse", "GuideLine3D" },
            new[] { "Measurement", "P", "SingleMeasurement", "MultiMeasurement", "MeasurementHeight1", "MeasurementHeight2", "CumulativeMeasurement", "AngleMeasurement" },
            new[] { "Text", "P", "TextTool", "TextLabelTool" },
            new[] { "GuideLine", "S" }, new[] { "GuideRange", "S" }, new[] { "GuideRect", "S" }, new[] { "GuideCircle", "S" }, new[] { "GuideEllipse", "S" }, new[] { "GuideLine3D", "S" },
            new[] { "SingleMeasurement", "S" }, new[] { "MultiMeasurement", "S" }, new[] { "MeasurementHeight1", "S" }, new[] { "MeasurementHeight2", "S" },
            new[] { "CumulativeMeasurement", "S" }, new[] { "AngleMeasurement", "S" }, new[] { "TextTool", "S" }, new[] { "TextLabelTool", "S" }, new[] { "Measuring", "S" },
            new[] { "GuideHow1", "S" }, new[] { "GuideHow2", "S" }, new[] { "GuideHow3", "S" }, new[] { "GuideHow4", "S" }, new[] { "GuideHow5", "S" }, new[] { "GuideHow6", "S" }, new[] { "GuideHow7", "S" }, new[] { "GuideHow8", "S" },
            new[] { "GuideCircleHow1", "S" }, new[] { "GuideCircleHow2", "S" }, new[] { "GuideCircleHow3", "S" }, new[] { "GuideCircleHow4", "S" }, new[] { "GuideCircleHow5", "S" }, new[] { "GuideCircleHow6", "S" }, new[] { "GuideEllipseHow1", "S" }, new[] { "GuideEllipseHow2", "S" }, new[] { "GuideEllipseHow3", "S" },
            new[] { "Guide3DHow1", "S" }, new[] { "Guide3DHow2", "S" }, new[] { "Guide3DHow3", "S" }, new[] { "Guide3DHow4", "S" }, new[] { "Guide3DHow5", "S" }, new[] { "Guide3DHow6", "S" }, new[] { "Guide3DHow7", "S" }, new[] { "Guide3DHow8", "S" }, new[] { "Guide3DHow9", "S" }, new[] { "Guide3DHow10", "S" }, new[] { "Guide3DHow11", "S" }, new[] { "Guide3DHow12", "S" },
            new[] { "MeasuringDistance", "S" }, new[] { "MeasuringLinePoint", "S" }, new[] { "MeasuringDistancePolygon", "S" }, new[] { "MeasuringAngle", "S" }, new[] { "MeasuringDistancePolygonText", "S" },
            new[] { "SingleMeasurementHow1", "S" }, new[] { "SingleMeasurementHow2", "S" }, new[] { "SingleMeasurementHow3", "S" }, new[] { "SingleMeasurementHow4", "S" }, new[] { "SingleMeasurementHow5", "S" }, new[] { "MultiMeasurementHow1", "S" }, new[] { "MultiMeasurementHow2", "S" }, new[] { "MultiMeasurementHow3", "S" }, new[] { "CumulativeMeasurementHow1", "S" }, new[] { "CumulativeMeasurementHow2", "S" },
            new[] { "BackColor", "S" }, new[] { "BackPic", "S" }, new[] { "BackPicTile", "S" }, new[] { "BackPicCenter", "S" }, new[] { "BackPicEnvironment", "S" }, new[] { "BackGradient", "S" },
        };

        /// <summary>The toolbars: key, caption and the keys of their tools.</summary>
        private static readonly string[][] s_toolbarDefinitions =
        {
            new[] { "MainMenubar", "Menu", "FileMenu", "EditMenu", "ViewMenu", "Settings", "OutputMenu", "WindowMenu", "HelpMenu" },
            new[] { "Standard", "Standard", "New", "Open", "Save", "Print", "Undo", "Redo", "Cut", "Copy", "Paste", "Delete", "Grid", "Snap", "SnapOnObjects", "ShowLineWidth", "ShowGuides" },
            new[] { "Window", "Window", "New2DView", "New3DView", "NewSectionView", "TabbedMDI" },
            new[] { "What", "What", "Select", "Tools", "Guides", "Measuring", "Measurement", "Text" },
            new[] { "How", "How", "SelectHow1", "SectionViewHow1", "SectionViewHow2", "TextHow1", "TextLabelHowLine", "GuideRectHow1", "AngleMeasurementHow1", "MeasurementHeight1How1", "MeasurementHeight2How1",
                    "GuideHow1", "GuideHow2", "GuideHow3", "GuideHow4", "GuideHow5", "GuideHow6", "GuideHow7", "GuideHow8", "GuideCircleHow1", "GuideCircleHow2", "GuideCircleHow3", "GuideCircleHow4", "GuideCircleHow5", "GuideCircleHow6", "GuideEllipseHow1", "GuideEllipseHow2", "GuideEllipseHow3",
                    "Guide3DHow1", "Guide3DHow2", "Guide3DHow3", "Guide3DHow4", "Guide3DHow5", "Guide3DHow6", "Guide3DHow7", "Guide3DHow8", "Guide3DHow9", "Guide3DHow10", "Guide3DHow11", "Guide3DHow12",
                    "MeasuringDistance", "MeasuringLinePoint", "MeasuringDistancePolygon", "MeasuringAngle", "MeasuringDistancePolygonText", "SingleMeasurementHow1", "SingleMeasurementHow2", "SingleMeasurementHow3", "SingleMeasurementHow4", "SingleMeasurementHow5", "MultiMeasurementHow1", "MultiMeasurementHow2", "MultiMeasurementHow3", "CumulativeMeasurementHow1", "CumulativeMeasurementHow2",
                    "MoveSelection", "MoveSelectionPoint", "MirrorAxis", "MirrorAtCenter", "MirrorCopyAxis", "MirrorCopyCenter",
                    "RotateSelectionViewPlane", "RotateSelectionZAxis", "RotateSelectionXAxis", "RotateSelectionYAxis",
                    "MultiCopySelection", "CopySelectionPoint", "DrawingPriorityUp", "DrawingPriorityDown", "AssignProperties" },
            new[] { "View3D", "3D view", "DisplayMode", "ViewOrtho", "InternalLights", "BackgroundMode", "ViewPointCombo", "AddViewPoint", "RemoveViewPoint" },
            new[] { "PlugIn", "Plug-ins" },
            new[] { "Modification", "Modification", "ModificationCategories" },
            new[] { "PlugInMenubar", "Plug-in menus" },
        };

        /// <summary>The ribbon tabs and their groups.</summary>
        private static readonly string[][] s_ribbonDefinitions =
        {
            new[] { "RibbonBuilding", "Building" },
            new[] { "RibbonConstruction", "Construction" },
            new[] { "RibbonEdit", "Edit", "EditGroup", "EditWizards" },
            new[] { "RibbonEditSelection", "Selection" },
            new[] { "RibbonView", "View", "ViewNew" },
            new[] { "RibbonLayout", "Layout" },
            // The terrain plug-in's groups (its forms, elements and volume; "None" holds its tools of no group).
            new[] { "RibbonTerrain", "Terrain", "None", "TerrainForm", "TerrainElements", "TerrainVolume" },
            new[] { "RibbonHelp", "Help" },
        };

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            _imageList = new ImageList(components);
            _smallImages = new ImageList(components);
            _toolbarImages = new ImageList(components);

            utmMDIParentManagerBasis = new UltraToolbarsManager(components);
            utmMDIParentManagerBasis.BeginInit();
            utmMDIParentManagerBasis.DockWithinContainer = this;
            foreach (string[] definition in s_toolDefinitions)
            {
                if (!utmMDIParentManagerBasis.Tools.Exists(definition[0]))
                {
                    utmMDIParentManagerBasis.Tools.Add(CreateDesignerTool(definition[0], definition[1]));
                }
            }
            foreach (string[] definition in s_toolDefinitions)
            {
                var popup = utmMDIParentManagerBasis.Tools[definition[0]] as PopupMenuTool;
                for (int i = 2; popup != null && i < definition.Length; i++)
                {
                    if (!utmMDIParentManagerBasis.Tools.Exists(definition[i]))
                    {
                        utmMDIParentManagerBasis.Tools.Add(CreateDesignerTool(definition[i], "B"));
                    }
                    popup.Tools.AddTool(definition[i]);
                }
            }
            foreach (string[] definition in s_toolbarDefinitions)
            {
                var toolbar = new UltraToolbar(definition[0]);
                toolbar.Text = definition[1];
                utmMDIParentManagerBasis.Toolbars.Add(toolbar);
                for (int i = 2; i < definition.Length; i++)
                {
                    if (!utmMDIParentManagerBasis.Tools.Exists(definition[i]))
                    {
                        utmMDIParentManagerBasis.Tools.Add(CreateDesignerTool(definition[i], "B"));
                    }
                    toolbar.Tools.AddTool(definition[i]);
                }
            }
            utmMDIParentManagerBasis.Toolbars["MainMenubar"].IsMainMenuBar = true;
            foreach (string[] definition in s_ribbonDefinitions)
            {
                RibbonTab tab = utmMDIParentManagerBasis.Ribbon.Tabs.Add(definition[0], definition[1]);
                for (int i = 2; i < definition.Length; i++)
                {
                    tab.Groups.Add(definition[i]);
                }
            }
            utmMDIParentManagerBasis.Ribbon.QuickAccessToolbar.Tools.AddTool("ToolStackMenu");
            // The application menu holds the File, View and Settings menus (whose plug-in entries the click looks up there).
            foreach (string key in new[] { "FileMenu", "ViewMenu", "Settings" })
            {
                utmMDIParentManagerBasis.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool(key);
            }
            utmMDIParentManagerBasis.Ribbon.Visible = false;
            utmMDIParentManagerBasis.ToolClick += ultraToolbarsManager1_ToolClick;
            utmMDIParentManagerBasis.ToolValueChanged += ultraToolbarsManager1_ToolValueChanged;
            utmMDIParentManagerBasis.BeforeToolbarListDropdown += ultraToolbarsManager1_BeforeToolbarListDropdown;
            utmMDIParentManagerBasis.EndInit();

            _toolbarsDockAreaTop = new UltraToolbarsDockArea { Name = "_toolbarsDockAreaTop", Dock = DockStyle.Top, DockedPosition = DockedPosition.Top, ToolbarsManager = utmMDIParentManagerBasis };
            _toolbarsDockAreaLeft = new UltraToolbarsDockArea { Name = "_toolbarsDockAreaLeft", Dock = DockStyle.Left, DockedPosition = DockedPosition.Left, ToolbarsManager = utmMDIParentManagerBasis };
            _toolbarsDockAreaRight = new UltraToolbarsDockArea { Name = "_toolbarsDockAreaRight", Dock = DockStyle.Right, DockedPosition = DockedPosition.Right, ToolbarsManager = utmMDIParentManagerBasis };
            _toolbarsDockAreaBottom = new UltraToolbarsDockArea { Name = "_toolbarsDockAreaBottom", Dock = DockStyle.Bottom, DockedPosition = DockedPosition.Bottom, ToolbarsManager = utmMDIParentManagerBasis };

            _statusBar = new UltraStatusBar { Name = "_statusBar" };

            _tabbedMdiManager = new UltraTabbedMdiManager(components);
            _tabbedMdiManager.MdiParent = this;

            Name = "MDIParent";
            Text = "MDIParent";
            ClientSize = new Size(1024, 768);
            IsMdiContainer = true;
            AllowDrop = true;
            KeyPreview = true;
            Controls.Add(_toolbarsDockAreaLeft);
            Controls.Add(_toolbarsDockAreaRight);
            Controls.Add(_toolbarsDockAreaBottom);
            Controls.Add(_toolbarsDockAreaTop);
            Controls.Add(_statusBar);
            Load += MDIParent_Load;
            Layout += MDIParent_LayoutChanged;
            Closing += MDIParent_Closing;
            Closed += MDIParent_Closed;
            DragEnter += MDIParent_DragEnter;
            DragDrop += MDIParent_DragDrop;
            MdiChildActivate += MDIParent_ActiveViewChanged;

            ResumeLayout(false);
            PerformLayout();

            // The application knows its main window and the document loaders and writers before any
            // plug-in is initialised.
            InitializeLoadersAndWriters();
        }

        private static ToolBase CreateDesignerTool(string key, string kind)
        {
            ToolBase tool;
            switch (kind)
            {
                case "S":
                    var stateTool = new StateButtonTool(key);
                    // The status bar and the tool tips are shown from the start.
                    stateTool.InitializeChecked(key == "StatusBar" || key == "ToolTips");
                    tool = stateTool;
                    break;
                case "P":
                    tool = new PopupMenuTool(key);
                    break;
                case "L":
                    tool = new ListTool(key) { MaxItemsToDisplay = DEFAULT_ITEM_COUNT };
                    break;
                case "C":
                    tool = new ComboBoxTool(key);
                    break;
                case "U":
                    tool = new PopupControlContainerTool(key);
                    break;
                default:
                    tool = new ButtonTool(key);
                    break;
            }
            tool.SharedProps.Caption = key;
            return tool;
        }

        /// <summary>The dock manager with the left pane (document tree) and the undo and redo lists.</summary>
        private void InitializeDocking()
        {
            _dockManager = new UltraDockManager(components);
            _dockManager.HostControl = this;
            _dockManager.ImageList = _smallImages;
            _dockManager.DockAreas.Add(new DockAreaPane(DockedLocation.DockedLeft, "Toolbox"));

            _groupBox1 = new UltraGroupBox { Name = "_groupBox1", Text = "Undo" };
            _listBox1 = new ListBox { Name = "_listBox1", Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
            _textBox1 = new TextBox { Name = "_textBox1", Dock = DockStyle.Bottom, ReadOnly = true };
            _groupBox1.Controls.Add(_listBox1);
            _groupBox1.Controls.Add(_textBox1);
            _listBox1.MouseDown += undoListBox_MouseDown;
            _listBox1.MouseMove += undoListBox_MouseMove;

            _groupBox2 = new UltraGroupBox { Name = "_groupBox2", Text = "Redo" };
            _listBox2 = new ListBox { Name = "_listBox2", Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
            _textBox2 = new TextBox { Name = "_textBox2", Dock = DockStyle.Bottom, ReadOnly = true };
            _groupBox2.Controls.Add(_listBox2);
            _groupBox2.Controls.Add(_textBox2);
            _listBox2.MouseDown += redoListBox_MouseDown;
            _listBox2.MouseMove += redoListBox_MouseMove;
            var undo = (PopupControlContainerTool)utmMDIParentManagerBasis.Tools["Undo"];
            undo.Control = _groupBox1;
            undo.Opened += UndoPopup_Opened;
            undo.Closing += UndoPopup_Closing;
            var redo = (PopupControlContainerTool)utmMDIParentManagerBasis.Tools["Redo"];
            redo.Control = _groupBox2;
            redo.Opened += RedoPopup_Opened;
            redo.Closing += RedoPopup_Closing;
        }

        /// <summary>The user interface after the plug-ins registered their tools: status panels, tabbed views, menus built from the tools, version resources.</summary>
        private void InitializeUI()
        {
            CreateStatusPanels();
            InitTabbedMdi();
            InitializeLanguagesMenu();
            BuildToolbarsMenu();
            InitializeVersionResources();
            UpdateDrawingAidsState();
            UpdateUI();
        }

        /// <summary>What needs the shown window: the pipe of the library viewer and the title.</summary>
        private void PostInitializeUI()
        {
            StartPipeListener();
            UpdateTitleBar();
        }

        /// <summary>The document tree pane.</summary>
        private void InitializeDocumentViewer()
        {
            _documentViewer = new Brivelin.DalbeNia.DocumentViewer { Name = "_documentViewer", Dock = DockStyle.Fill };
        }

        /// <summary>The panes of the main window: document tree and catalogue.</summary>
        private void InitializePlugInWindows()
        {
            DockAreaPane pane = _dockManager.DockAreas[0];
            pane.Panes.Add(new DockableControlPane("DocumentViewer", "Documents", _documentViewer));
            pane.Panes.Add(new DockableControlPane("Catalog", "Catalog", _catalog));
        }

        /// <summary>Document events update the menus, toolbars and title.</summary>
        private void AttachDocViewerEvents()
        {
            DocManager docManager = Brivelin.CyCore.Application.DocManager;
            // The tools' states that the update sets are not clicks (a plug-in tool unticked would run again on the view left).
            DocumentEventHandler updateUI = e =>
            {
                bool changeEvent = triggerChangeEvent();
                try { UpdateUI(); }
                finally { setChangeEvent(changeEvent); }
            };
            DocumentEventHandler updateTitle = e => UpdateTitleBar();
            docManager.DocumentCreated += updateUI;
            docManager.DocumentClosed += updateUI;
            docManager.ActiveDocumentChanged += updateTitle;
            // A closed main window no longer follows the documents.
            Disposed += (s, e) =>
            {
                docManager.DocumentCreated -= updateUI;
                docManager.DocumentClosed -= updateUI;
                docManager.ActiveDocumentChanged -= updateTitle;
            };
        }

        /// <summary>The library: the catalogue pane and its list view.</summary>
        private void InitializeLibrary()
        {
            _catalog = new Brivelin.CyCatalog.Catalog { Name = "_catalog", Dock = DockStyle.Fill };
            _listView = new ListView { Name = "_listView", Dock = DockStyle.Fill, SmallImageList = _smallImages };
        }
    }
}
