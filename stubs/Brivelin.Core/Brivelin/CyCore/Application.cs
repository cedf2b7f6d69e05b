// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;

namespace Brivelin.CyCore
{
    /// <summary>
    /// The application: its identity, settings, document manager and main window, and the plug-ins that
    /// CollectPlugIns finds in the program's folder and InitializePlugIns initialises with the host.
    /// </summary>
    public static class Application
    {
        /// <summary>The search pattern of the plug-in assemblies in the program's folder.</summary>
        public const string PlugInSearchPattern = "Brivelin.PlugIns.*.dll";

        private static readonly List<IPlugIn> s_plugIns = new List<IPlugIn>();
        private static readonly List<PlugInLoadError> s_loadErrors = new List<PlugInLoadError>();
        private static readonly Dictionary<Type, ObjectTypeRegistration> s_objectTypes = new Dictionary<Type, ObjectTypeRegistration>();
        private static readonly List<object> s_baseProperties = new List<object>();
        private static PlugInHost s_plugInHost;

        /// <summary>The id of this host application, which plug-ins check for.</summary>
        public static Guid AppGuid { get; set; } = new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}");

        public static string VersionID
        {
            get { return typeof(Application).Assembly.GetName().Version.ToString(); }
        }

        public static string ProductName { get; set; } = "Program";

        /// <summary>The categories of the registered object types.</summary>
        public static Categories Categories { get; } = new Categories();

        /// <summary>Internal object types and the registered type each one is shown as (null: always shown).</summary>
        public static Dictionary<Type, Type> InternalDict { get; } = new Dictionary<Type, Type>();

        /// <summary>The folder of the program; the plug-in assemblies are looked for here.</summary>
        public static string ProgramFolder { get; set; } = Path.GetDirectoryName(typeof(Application).Assembly.Location);

        public static bool IsInitialized { get; private set; }

        public static AppSettings Settings { get; private set; }

        /// <summary>The settings of the 3D views.</summary>
        public static Settings.VisuSettings VisuSettings { get; private set; }

        public static DocManager DocManager { get; private set; }

        /// <summary>The main window; set by the program when it registers its loaders and writers.</summary>
        public static IMDIParent MDIParent { get; set; }

        /// <summary>The main window as owner of dialogs.</summary>
        /// <summary>The main window as a form.</summary>
        public static Form MDIForm
        {
            get { return MDIParent as Form; }
        }

        public static IWin32Window MDIWindow
        {
            get { return MDIParent as IWin32Window; }
        }

        public static PlugInHost PlugInHost
        {
            get { return s_plugInHost; }
        }

        public static IList<IPlugIn> PlugIns
        {
            get { return s_plugIns; }
        }

        public static IList<PlugInLoadError> PlugInLoadErrors
        {
            get { return s_loadErrors; }
        }

        public static Document ActiveDocument
        {
            get { return DocManager != null ? DocManager.ActiveDocument : null; }
        }

        public static List<Document> DocList
        {
            get { return DocManager != null ? DocManager.Documents : new List<Document>(); }
        }

        public static IView ActiveView
        {
            get { return DocManager != null ? DocManager.ActiveView : null; }
        }

        /// <summary>Makes the view the active one and brings its window to the front.</summary>
        public static void ActivateView(IView view)
        {
            if (DocManager == null || view == null)
            {
                return;
            }
            DocManager.ActiveView = view;
            if (view.ViewMap != null && view.ViewMap.ViewForm != null)
            {
                view.ViewMap.ViewForm.Activate();
            }
        }

        public static IViewMap ActiveViewMap
        {
            get { return ActiveView != null ? ActiveView.ViewMap : null; }
        }

        public static BFoil ActiveFoil
        {
            get { return ActiveView != null ? ActiveView.ActiveFoil : null; }
        }

        public static string StatusbarText
        {
            get { return MDIParent != null ? MDIParent.StatusText : string.Empty; }
            set
            {
                if (MDIParent != null)
                {
                    MDIParent.StatusText = value;
                }
            }
        }

        /// <summary>The object types registered by the core and the plug-ins.</summary>
        public static ICollection<ObjectTypeRegistration> BaseObjectTypes
        {
            get { return s_objectTypes.Values; }
        }

        /// <summary>The default properties objects registered by the core and the plug-ins.</summary>
        public static IList<object> BasePropertiesObjects
        {
            get { return s_baseProperties; }
        }

        private static readonly List<Brivelin.CyCore.PlugIn.EditToolsData> s_editTools = new List<Brivelin.CyCore.PlugIn.EditToolsData>();
        private static readonly Dictionary<Type, string> s_optionsControlTools = new Dictionary<Type, string>();

        /// <summary>The edit tools registered by the plug-ins.</summary>
        public static IList<Brivelin.CyCore.PlugIn.EditToolsData> EditTools
        {
            get { return s_editTools; }
        }

        public static void RegisterEditToolsData(Brivelin.CyCore.PlugIn.EditToolsData editToolsData)
        {
            if (editToolsData != null && !s_editTools.Contains(editToolsData))
                s_editTools.Add(editToolsData);
        }

        /// <summary>The tools that show an options control, with their descriptions.</summary>
        public static IDictionary<Type, string> OptionsControlTools
        {
            get { return s_optionsControlTools; }
        }

        public static void RegisterOptionsControlTool(Type toolType, string description)
        {
            s_optionsControlTools[toolType] = description;
        }

        /// <summary>Shows the coordinates of the current point in the status bar.</summary>
        public static void SetCurrentCoordinates(Brivelin.CyMath.Vector3 point)
        {
            if (MDIParent != null && point != null)
                MDIParent.StatusCoord = string.Format("{0:0.00}\t{1:0.00}\t{2:0.00}", point.x, point.y, point.z);
        }

        /// <summary>Finds the registered default properties of an object type.</summary>
        public static BasePropertiesRegistry BaseProps { get; } = new BasePropertiesRegistry();

        /// <summary>Creates the settings and the document manager.</summary>
        public static void Initialize()
        {
            Settings = new AppSettings();
            VisuSettings = new Settings.VisuSettings();
            if (DocManager != null)
                s_previousDocManager = DocManager;
            DocManager = new DocManager();
            s_plugInHost = new PlugInHost();
            // A fresh start of the core has no categories, page handlers or registered properties: the plug-ins' Initialize adds them.
            Categories.Clear();
            BaseProperties.ForgetPageHandlers();
            s_baseProperties.Clear();
            IsInitialized = true;
        }

        /// <summary>
        /// Loads every plug-in assembly of the program's folder and creates each public IPlugIn class in it.
        /// An assembly or class that fails is logged, remembered for ReportPlugInsLoadErrors and skipped.
        /// The plug-ins keep the order of their folder: one made again (dropped when its Initialize threw) takes its
        /// place, so that the plug-ins that add to its categories are initialised after it.
        /// </summary>
        public static void CollectPlugIns()
        {
            if (!Directory.Exists(ProgramFolder))
            {
                return;
            }
            var order = new List<Type>();
            foreach (string file in Directory.GetFiles(ProgramFolder, PlugInSearchPattern).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (Exception ex)
                {
                    AddLoadError(Path.GetFileName(file), ex);
                    continue;
                }
                foreach (Type type in types)
                {
                    if (type.IsClass && !type.IsAbstract && typeof(IPlugIn).IsAssignableFrom(type))
                    {
                        order.Add(type);
                    }
                    if (!type.IsClass || type.IsAbstract || !typeof(IPlugIn).IsAssignableFrom(type)
                        || s_plugIns.Exists(p => p.GetType() == type))
                    {
                        continue;
                    }
                    try
                    {
                        s_plugIns.Add((IPlugIn)Activator.CreateInstance(type));
                    }
                    catch (Exception ex)
                    {
                        AddLoadError(type.FullName, ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                    }
                }
            }
            List<IPlugIn> ordered = s_plugIns.OrderBy(p => order.IndexOf(p.GetType()) < 0 ? int.MaxValue : order.IndexOf(p.GetType())).ToList();
            s_plugIns.Clear();
            s_plugIns.AddRange(ordered);
        }

        /// <summary>Calls Initialize(host) on every collected plug-in; one that throws is logged, remembered and dropped.</summary>
        public static void InitializePlugIns()
        {
            AddCoreTools();
            foreach (IPlugIn plugIn in s_plugIns.ToArray())
            {
                try
                {
                    plugIn.Initialize(s_plugInHost);
                }
                catch (Exception ex)
                {
                    AddLoadError(plugIn.GetType().FullName, ex);
                    s_plugIns.Remove(plugIn);
                }
            }
            // A new start of the core keeps the collected plug-ins (CollectPlugIns makes each once), and with them the
            // subscriptions to the document manager that they made once, in their constructors: the new manager takes
            // those that the plug-ins did not make again in Initialize.
            if (s_previousDocManager != null)
            {
                DocManager.TakeSubscriptions(s_previousDocManager, handler => handler.Target is IPlugIn && s_plugIns.Contains((IPlugIn)handler.Target));
                s_previousDocManager = null;
            }
        }

        /// <summary>The document manager of the core's previous start, until the plug-ins are initialised again.</summary>
        private static DocManager s_previousDocManager;

        /// <summary>The ribbon groups of the core's group lists on their tabs of the main window.</summary>
        private static readonly KeyValuePair<string, Type>[] s_coreRibbonGroups =
        {
            new KeyValuePair<string, Type>("RibbonBuilding", typeof(BuildingRibbonGroups)),
            new KeyValuePair<string, Type>("RibbonConstruction", typeof(ConstructionRibbonGroups)),
            new KeyValuePair<string, Type>("RibbonEdit", typeof(EditRibbonGroups)),
            new KeyValuePair<string, Type>("RibbonLayout", typeof(LayoutRibbonGroups)),
        };

        /// <summary>
        /// What the core puts into the main window before the plug-ins add to it: its ribbon groups, and its
        /// roof construction category with the two tool rows that plug-ins add roof tools to.
        /// </summary>
        private static void AddCoreTools()
        {
            if (MDIParent == null)
            {
                return;
            }
            foreach (KeyValuePair<string, Type> tab in s_coreRibbonGroups)
            {
                foreach (string group in Enum.GetNames(tab.Value))
                {
                    MDIParent.RibbonTabAddGroup(tab.Key, new RibbonGroupData(group) { GroupText = ResourceHelper.GetString(group) }, null);
                }
            }
            var roofConstruction = new CategoryToolsData(new Guid("{3f85afbc-7ff9-45c3-8b01-71a14d08c6e4}"))
            {
                CategoryName = ResourceHelper.GetString("Roof construction"),
                CategoryAndToolsImageList = new ImageList(),
            };
            roofConstruction.CategoryToolTipText = roofConstruction.CategoryName;
            roofConstruction.CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("RoofConstruction16"));
            roofConstruction.CategoryTools.Add(new ToolsData(new Guid("{48ba7e56-bed5-437d-8ccb-468922f51804}"))
            {
                ToolName = ResourceHelper.GetString("Roof tools"),
                ToolType = ToolsData.TypeOfTool.PopupMenu,
            });
            roofConstruction.CategoryTools.Add(new ToolsData(new Guid("{d42bfd3c-ee68-4127-a7ba-e1f830835234}"))
            {
                ToolName = ResourceHelper.GetString("Roof floors"),
                ToolType = ToolsData.TypeOfTool.PopupMenu,
            });
            MDIParent.CategoryAddTools(roofConstruction, ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());
        }

        private static void AddLoadError(string source, Exception ex)
        {
            s_loadErrors.Add(new PlugInLoadError(source, ex));
            Logging.Log(null, "CollectPlugIns", source + ": " + ex, LoggingType.Error);
        }

        /// <summary>
        /// Shows the plug-ins that failed to load. A plug-in made for another host application refuses
        /// to load by design; it is only logged.
        /// </summary>
        public static void ReportPlugInsLoadErrors()
        {
            var text = new StringBuilder();
            foreach (PlugInLoadError error in s_loadErrors)
            {
                if (!(error.Error is InvalidHostAppException))
                {
                    text.AppendLine(error.Source + ": " + error.Error.Message);
                }
            }
            if (text.Length > 0)
            {
                MessageBox.Show(MDIWindow, text.ToString(), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>Registers an object type under a category and display name.</summary>
        public static void RegisterBaseObjectType(string category, Type objectType, string typeName, bool visible)
        {
            s_objectTypes[objectType] = new ObjectTypeRegistration(category, objectType, typeName, visible);
        }

        /// <summary>Registers an object type in a category object: the category lists it under its name.</summary>
        public static void RegisterBaseObjectType(CyAEC.BaseObjectCategory category, Type objectType, string typeName, bool visible)
        {
            category.BaseObjectTypes.Add(objectType, typeName);
            RegisterBaseObjectType(category.Name, objectType, typeName, visible);
        }

        /// <summary>Registers an object type that is not shown to the user.</summary>

        public static void RegisterInternalBaseObjectType(Type objectType, string typeName)
        {
            RegisterBaseObjectType((string)null, objectType, typeName ?? objectType.Name, false);
            InternalDict[objectType] = null;
        }

        /// <summary>Registers a message that the user may switch off (Settings.Message).</summary>
        public static void RegisterAppMessage(string key, string text)
        {
            Settings.Message.Register(key, text);
        }

        public static void RegisterBasePropertiesObject(object properties)
        {
            if (properties != null && !s_baseProperties.Contains(properties))
            {
                s_baseProperties.Add(properties);
            }
        }

        /// <summary>Registers the core's own object types (the model's containers and elements).</summary>
        public static void RegisterCoreBaseObjectTypes()
        {
            RegisterInternalBaseObjectType(typeof(BaseObject), null);
            RegisterInternalBaseObjectType(typeof(BFoilShell), null);
            RegisterBaseObjectType("Core", typeof(BFoil), "Foil", true);
            RegisterBaseObjectType("Core", typeof(BView), "View", false);
            RegisterBaseObjectType("Core", typeof(BGroup), "Group", true);
            RegisterBaseObjectType("AEC", typeof(CyAEC.Model.BEnvironment), "Environment", false);
            RegisterBaseObjectType("AEC", typeof(CyAEC.Model.BBuilding), "Building", true);
            RegisterBaseObjectType("AEC", typeof(CyAEC.Model.BStory), "Story", true);
            string graphics2D = ResourceHelper.GetString("strCatGraphics2D");
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BaseLine), "Line", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BaseRect), "Rectangle", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BasePoly), "Polygon", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BaseCircle), "Circle", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BaseArc), "Arc", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BaseEllipse), "Ellipse", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BasePoint), "Point", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BaseImage), "Image", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BaseLinePath), "Line path", true);
            RegisterBaseObjectType(graphics2D, typeof(Graphics2D.BSymbol), "Symbol", true);
        }

        /// <summary>Registers the default properties of the core's settings.</summary>
        public static void RegisterCoreBaseProperties()
        {
            RegisterBasePropertiesObject(Settings);
        }

        public static event EventHandler AppInitialized;

        public static void OnAppInitialized()
        {
            var handler = AppInitialized;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>The core's own tools need nothing prepared in the stand-in.</summary>
        public static void InitializeCoreTools()
        {
        }

        /// <summary>The plug-ins read their defaults from the global configuration themselves.</summary>
        public static void ReadGlobalDefaults()
        {
        }

        /// <summary>Shows the plug-ins that want to be shown when the program starts.</summary>
        public static void ShowStartupPlugIns()
        {
            foreach (IPlugIn plugIn in s_plugIns.ToArray())
            {
                var startup = plugIn as IStartupPlugIn;
                if (startup != null && startup.ShowOnStartup)
                {
                    try
                    {
                        startup.OnStartup();
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(plugIn, ex);
                    }
                }
            }
        }

        /// <summary>Asks the plug-ins whether the application may close.</summary>
        public static void NotifyPlugInsApplicationClosing(CancelEventArgs args)
        {
            if (s_plugInHost != null)
            {
                s_plugInHost.OnApplicationClosing(args);
            }
        }

        /// <summary>The main window is closing: every document is closed (a modified one asks first).</summary>
        public static void OnMdiParentClosing(CancelEventArgs e)
        {
            if (DocManager == null)
            {
                return;
            }
            while (DocManager.Documents.Count > 0)
            {
                DocManager.ActiveDocument = DocManager.Documents[DocManager.Documents.Count - 1];
                if (!DocManager.CloseDocument(MDIWindow))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>A view window was activated.</summary>
        public static void OnMdiChildActivate(IView view)
        {
            if (DocManager != null && view != null)
            {
                DocManager.ActiveView = view;
            }
        }

        /// <summary>Disposes the plug-ins at the end of the program.</summary>
        public static void FinalizePlugIns()
        {
            foreach (IPlugIn plugIn in s_plugIns)
            {
                try
                {
                    plugIn.Dispose();
                }
                catch (Exception ex)
                {
                    Logging.Log(plugIn, ex);
                }
            }
            s_plugIns.Clear();
        }

        public static void EnableUndoButton(bool enabled)
        {
            if (MDIParent != null)
            {
                MDIParent.EnableUndoButton(enabled);
            }
        }

        public static void EnableRedoButton(bool enabled)
        {
            if (MDIParent != null)
            {
                MDIParent.EnableRedoButton(enabled);
            }
        }

		/// <summary>The name the object type was registered under, or null when it is not registered.</summary>
		public static string GetRegisteredBaseObjectName(Type type)
		{
			ObjectTypeRegistration registration;
			return s_objectTypes.TryGetValue(type, out registration) ? registration.TypeName : null;
		}

        /// <summary>The unit that lengths are shown in.</summary>
        public static Brivelin.CyUtil.Unit DefaultLengthUnit
        {
            get { return Brivelin.CyUtil.GlobalConfig.Units[(int)Brivelin.CyUtil.UnitType.Length]; }
        }

        /// <summary>Closes the open tool options windows.</summary>
        public static void CloseToolOptionsWindow()
        {
            foreach (var window in System.Windows.Forms.Application.OpenForms.OfType<Brivelin.CyCore.Tools.ToolOptionsWindow>().ToList())
                window.Close();
        }
	}
}
