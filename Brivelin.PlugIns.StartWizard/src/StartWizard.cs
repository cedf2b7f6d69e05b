/*
 * Registers menu, menu bar and ribbon entries that open a start dialog, run a multi-page
 * new-project wizard or launch a videos URL, and then build the first model from the wizard data.
 * Initialize binds the entries to handlers that call Open, DoTheNewWizardStuff or
 * ShowWizardVideos, and OnStartup calls Open when the stored message state is on and no document
 * is active. Open fills the static images dictionary (preview image to project file) on first use
 * and follows the dialog's closing reason. DoTheNewWizardStuff sets the static docClosedOnCancel
 * flag, which CreateShapeStructureWithWalls later reads to decide whether to start a fresh
 * building. CreateRoof, SetCreaseData and MakeHallStructure turn NewRoofData into roof sections
 * and creases.
 */
namespace Brivelin.PlugIns.StartWizard {
  using Brivelin.CyAEC;
  using Brivelin.CyAEC.Materials;
  using Brivelin.CyAEC.Model;
  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Wall;
  using Brivelin.CyAEC.Elements.Roof;
  using Brivelin.CyAEC.Elements.Layer;
  using Brivelin.CyCore;
  using Brivelin.CyCore.Collections;
  using Brivelin.CyCore.Tools;
  using Brivelin.CyCore.Materials;
  using Brivelin.CyCore.PlugIn;
  using Brivelin.CyCore.UndoRedo;
  using Brivelin.CyPlugIn;
  using Brivelin.CyGUI.Base;
  using System.Windows.Forms;
  using Brivelin.CyGUI.Controls;
  using Brivelin.CyUtil;
  using System;
  using System.Collections.Generic;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Geo2D;
  using Brivelin.CyMath.Geo3D;
  using Brivelin.Setup;
  using System.Drawing;
  using Brivelin.CyVisu;
  using Brivelin.CyUtil.Configuration;
  using Brivelin.CyUtil.IO;
  using Brivelin.PlugIns.StartWizard.Tools;
  using FenviVan.MelvaTix.Elements.Roof;
  using FenviVan.MelvaTix.IxreTia;
  using Application = Brivelin.CyCore.Application;

  /// <summary>
  /// This is the start wizard plugin class.
  /// </summary>
  public partial class StartWizard : IPlugIn, IStartupPlugIn {

    #region IPlugIn - Properties

    /// <summary>
    /// Name, description and author are read once from the plug-in's string resources when the
    /// instance is created.
    /// </summary>
    readonly string name = ResourceHelper.GetString("strPlugInName");
    readonly string description = ResourceHelper.GetString("strPlugInDescription");
    readonly string author = ResourceHelper.GetString("strPlugInAuthor");
    /// <summary>
    /// The reported version is the version of the assembly that contains this code, not a resource
    /// string.
    /// </summary>
    readonly string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

    #endregion

    #region static Fields

    /// <summary>
    /// the images, the file can be loaded to
    /// </summary>
    static System.Collections.Generic.Dictionary<Image, string> images;

    /// <summary>
    /// Was a document already open when the wizard was started
    /// </summary>
    static bool docClosedOnCancel;

    /// <summary>
    /// Clicking on a menu item means that we show the wizard
    /// </summary>
    static bool showWizardOnWizardMenu;

    /// <summary>
    /// This is the message for hidden settings of the plug-in
    /// </summary>
    internal const string startWizardMessage = "Brivelin.PlugIns.StartWizard.ShowWizard";

    /// <summary>
    /// Crease height used for hall constructions
    /// </summary>
    internal const double falssPitch = 1.4687;

    #endregion

    #region IPlugIn - Methods

    /// <summary>
    /// Initializes the plug-in.
    /// </summary>
    public void Initialize(IPlugInHost plugInHost) {
      // Welcome
      var item = new PlugInMenuEntry(
        this,
        ResourceHelper.GetString("strProjectWizard"),
        MenuCategories.File,
        SubMenuCategories.New,
        ShowWizardEntry,
        -1,
        null);
      // Together with the File and New category arguments above, this index sets where the wizard
      // entry sits in the host menu.
      item.EntryIndex = 1;
      item.Activate = MenuEntryActivation.DocumentRelated; // Folder "new"
      plugInHost.MenuAddEntry(item);

      // Registers the message key with a display text; OnStartup reads the on/off state stored
      // under this key and Open writes it back.
      Application.RegisterAppMessage(startWizardMessage, ResourceHelper.GetString("strStartWizard"));

      // ReadOpen comes before every ReadValue call in this method and is paired with the ReadClose
      // at the end; each ReadValue call also gets the plug-in's own resource as its second
      // argument.
      VersionResources.ReadOpen();
      plugInHost.PlugInMenubarAddMenu(
        ResourceHelper.GetGuid("PlugInMenu"),
        VersionResources.ReadValue("strWizardMenuBarMainMenu", ResourceHelper.GetString("strStartWizardMainMenu")),
        VersionResources.ReadValue("imgWizardMenuBarMainButton", ResourceHelper.LoadBitmap("imgButtonMenuBar")),
        "",
        "");
      // One image list serves both the menu bar entries and the ribbon tab; each Images.Add
      // returns the index that is then stored in the entry's ImageIndex, which ties each entry to
      // its icon.
      var imageList = new ImageList();
      imageList.ColorDepth = ColorDepth.Depth32Bit;
      imageList.ImageSize = new Size(16, 16);
      var menuentries = new MenuEntryList();
      // Project-Wizard
      var menuarmenu = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSelectProjects"));
      menuarmenu.DocumentRelated = false;
      // Only the first of the three menu bar entries starts a group; the other two follow it in
      // the same group.
      menuarmenu.FirstInGroup = true;
      menuarmenu.Text = VersionResources.ReadValue("strWizardMenuBarProjects", ResourceHelper.GetString("strStartWizardMenuBarProjects"));
      menuarmenu.ImageIndex = imageList.Images.Add(
        VersionResources.ReadValue("imgWizardMenuBarMainButton", ResourceHelper.LoadBitmap("imgButtonMenuBar")), Color.Transparent);
      // The projects entry opens the start dialog, the same path as the File menu entry.
      menuarmenu.ClickHandler = ShowWizardMenuEntry;
      menuentries.Add(menuarmenu);
      // New project
      var menuChombine = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuLoadProject"));
      menuChombine.DocumentRelated = false;
      menuChombine.FirstInGroup = false;
      menuChombine.Text = VersionResources.ReadValue("strWizardMenuBarNewProject", ResourceHelper.GetString("strStartWizardMenuBarNewProject"));
      menuChombine.ImageIndex = imageList.Images.Add(
        ResourceHelper.LoadBitmap("imgNewProject16"), Color.Transparent);
      // The new-project entry skips the start dialog and goes straight to the wizard.
      menuChombine.ClickHandler = LoadChombineMenuEntry;
      menuentries.Add(menuChombine);
      // Videos
      var menuHome = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuWebside"));
      menuHome.DocumentRelated = false;
      menuHome.FirstInGroup = false;
      menuHome.Text = VersionResources.ReadValue("strWizardMenuBarVideos", ResourceHelper.GetString("strStartWizardMenuBarVideos"));
      menuHome.ImageIndex = imageList.Images.Add(
        VersionResources.ReadValue("imgWizardMenuBarVideos", ResourceHelper.LoadBitmap("imgInternet")),
        Color.Transparent);
      // The videos entry opens the videos URL without showing any dialog.
      menuHome.ClickHandler = LoadWebsideMenuEntry;
      menuentries.Add(menuHome);

      // Adds all three entries to the menu registered above under the same PlugInMenu GUID,
      // together with their shared image list.
      plugInHost.PlugInMenubarAddMenuEntries(
        ResourceHelper.GetGuid("PlugInMenu"),
        imageList,
        menuentries);

      // The Building ribbon tab reuses the same MenuEntry objects and image list, but its Home
      // group gets only the projects and new-project entries.
      RibbonTabData sjTab = new RibbonTabData(ApplicationRibbonTabs.Building.ToString(), imageList);
      RibbonGroupData openCompanyGroup = new RibbonGroupData(BuildingRibbonGroups.Home.ToString());
      openCompanyGroup.MenuEntries.Add(menuarmenu);
      openCompanyGroup.MenuEntries.Add(menuChombine);
      sjTab.Groups.Add(openCompanyGroup);
      plugInHost.AddRibbonTabWithGroupsAndTools(sjTab);

      VersionResources.ReadClose();
    }


    /// <summary>
    /// This method may be called when brivelin exits. All resources but memory should be released here.
    /// </summary>
    public void Dispose() {
      // images is filled only once Open has run, so it can still be null here. Image.FromFile
      // keeps its file open until the image is disposed, so every key is disposed; the dictionary
      // itself is kept.
      if (images != null) {
        foreach (var pair in images) {
          pair.Key.Dispose();
        }
      }
    }

    /// <summary>
    /// Gets the plugin description.
    /// </summary>
    public string Description {
      get { return description; }
    }

    /// <summary>
    /// Gets the plugin author.
    /// </summary>
    public string Author {
      get { return author; }
    }

    /// <summary>
    /// Gets the plugin name.
    /// </summary>
    public string Name {
      get { return name; }
    }

    /// <summary>
    /// Gets the plugin version.
    /// </summary>
    public string Version {
      get { return version; }
    }

    #region event handlers

    /// <summary>
    /// Shows the start wizard.
    /// </summary>
    private static void ShowWizardEntry(IView view, string value) {
      // The File > New entry and the ribbon projects entry both end up in the same static Open.
      Open();
    }

    /// <summary>
    /// Shows the start wizard.
    /// </summary>
    private void ShowWizardMenuEntry(IView view, Guid id, bool showChilds) {
      Open();
    }

    /// <summary>
    /// Event handler of the new project button in the ribbon.
    /// </summary>
    private void LoadChombineMenuEntry(IView view, Guid id, bool showChilds) {
      // Wizard failures are logged here, so an exception does not escape the ribbon click handler.
      try {
        DoTheNewWizardStuff();
      }
      catch (Exception e) {
        Logging.Log(null, e);
      }
    }

    /// <summary>
    /// Event handler of the videos button in the ribbon.
    /// </summary>
    private void LoadWebsideMenuEntry(IView view, Guid id, bool showChilds) {
      ShowWizardVideos();
    }

    #endregion

    /// <summary>
    /// Opens the start wizard on startup if it is enabled and no document is open.
    /// </summary>
    public void OnStartup() {
      // The dialog shows at startup only when the stored message state is on (Open writes it from
      // the dialog's ShowAgain option) and no document is already active.
      if (Application.Settings.Message.MessageStates[startWizardMessage] && Application.ActiveDocument == null) {
        Open();
      }
    }

    /// <summary>
    /// Gets whether the plugin is called on startup.
    /// </summary>
    public bool ShowOnStartup {
      get {
        // Fixed to true; whether the dialog actually appears is decided in OnStartup.
        return true;
      }
    }

    /// <summary>
    /// Shows the start wizard dialog
    /// </summary>
    private static void Open() {
      // Set here and cleared at the end of CreateShapeStructureWithWalls, on both its normal and
      // its failed path.
      showWizardOnWizardMenu = true;
      try {
        // Preview images are gathered from disk only on the first Open. Later calls, and Dispose,
        // use the same static dictionary.
        if (images == null) {
          BuildupListOfImages();
        }
        StartWizardDialog dlg = new StartWizardDialog(images);
        // The carousel handler is attached only around the modal ShowDialog call, so a click on a
        // preview opens its project while the dialog is up.
        dlg.CarouselClicked += Dlg_CarouselClicked;
        dlg.ShowDialog(Application.MDIForm);
        dlg.CarouselClicked -= Dlg_CarouselClicked;
        // Once the dialog closes, ClosingReason chooses what follows: the project wizard, the
        // videos URL, or nothing for any other reason.
        if (dlg.ClosingReason == StartWizardClosingReason.ProjectWizard) {
          DoTheNewWizardStuff();
        }
        else if (dlg.ClosingReason == StartWizardClosingReason.VideoTutorial) {
          ShowWizardVideos();
        }

        // ShowAgain is stored under the key that OnStartup checks. The message settings are then
        // written to the plug-in configuration category so the choice persists.
        Application.Settings.Message.MessageStates[startWizardMessage] = dlg.ShowAgain;
        var categoryName = Application.Settings.Message.GetCategoryName(CyConfigCategoryType.Plugin);
        CyDialogDefaultsEventArgs e = new CyDialogDefaultsEventArgs();
        e.ConfigCategory = GlobalConfig.Categories[categoryName, true];
        Application.Settings.Message.WriteDefaults(e);
      }
      catch (Exception e) {
        // Any failure, including folder access while collecting the preview images, is logged and
        // the dialog flow stops.
        Logging.Log(null, e);
      }
    }

    /// <summary>
    /// Opens the website, to show more instruction
    /// </summary>
    private static void ShowWizardVideos() {
      try {
        System.Diagnostics.Process p = new System.Diagnostics.Process();
        VersionResources.ReadOpen();
        // The target comes from the version resources, with TrainingVideosUrl passed as the second
        // argument. ReadClose runs before the process is started.
        p.StartInfo.FileName = VersionResources.ReadValue("strWizardVideosButtonUrl", VersionResources.TrainingVideosUrl);
        VersionResources.ReadClose();
        p.Start();
      }
      catch (Exception e) {
        Logging.Log(null, e);
      }
    }

    /// <summary>
    /// Builup the list of images
    /// </summary>
    private static void BuildupListOfImages() {
      // Keys are Image instances and values are project file paths; the whole dictionary is handed
      // to the dialog, which shows the previews.
      images = new System.Collections.Generic.Dictionary<Image, string>();
      // Load all images
      var baseFolder = IOManager.IORegistry[CyFileType.Project].DefaultPaths.GetDefaultPath();
      // Searches the default project folder and all of its subfolders for JPEG preview files.
      var imageNames = System.IO.Directory.GetFiles(baseFolder, "*.jpg", System.IO.SearchOption.AllDirectories);

      // keep only the images with a project file beside them
      var pngNames = new System.Collections.Generic.List<string>();
      foreach (var item in imageNames) {
        // A preview is kept only when a file with the same name and the extension cyp sits beside
        // it; for example, Houses\Villa.jpg needs Houses\Villa.cyp.
        var candidate = System.IO.Path.ChangeExtension(item, "cyp");
        if (System.IO.File.Exists(candidate)) {
          pngNames.Add(item);
        }
      }
      // Copies the filtered list back into imageNames, so the loop below works only on the kept
      // previews.
      imageNames = new string[pngNames.Count];
      for (int z = 0; z < pngNames.Count; z++) {
        imageNames[z] = pngNames[z];
      }

      images = new System.Collections.Generic.Dictionary<Image, string>();

      bool fit = false;
      // create the image and the project name list from the images
      for (int i = 0; i < imageNames.Length; i++) {
        string projectFile = string.Empty;
        // For each preview, every loadable project file type and each of its extensions is tried
        // in turn; projectFile keeps the first path that exists.
        foreach (IFileTypeDescription fileType in IOManager.IORegistry[CyFileType.Project].LoadableFileTypes) {
          foreach (string extention in fileType.Extensions) {
            // String.Replace swaps each occurrence of the preview's extension text in the full
            // path for the candidate extension.
            projectFile = imageNames[i].Replace(System.IO.Path.GetExtension(imageNames[i]), extention);
            if (System.IO.File.Exists(projectFile)) {
              fit = true;
              break;
            }
          }
          // The inner break leaves only the extension loop, so this second check is what also ends
          // the file type loop.
          if (fit) {
            break;
          }
        }
        // Add the image
        if (fit) {
          // The image stays loaded, and its file open, until Dispose releases it.
          Image img = Image.FromFile(imageNames[i]);
          images.Add(img, projectFile);
        }
      }
    }

    /// <summary>
    /// Doing the new wizard
    /// </summary>
    private static void DoTheNewWizardStuff() {
      // Get the dialogs
      CyDialogDataList list = new CyDialogDataList();
      // Records whether a document was already active. If none was, a blank document is created
      // for the wizard and closed again on cancel. CreateShapeStructureWithWalls reads the same
      // flag to decide whether to start a fresh building.
      docClosedOnCancel = Application.ActiveDocument != null;
      if (!docClosedOnCancel) {
        Application.DocManager.NewDocument();
      }
      // The wizard pages are shown in list order: owner data, settings, plan, stories, roof.
      ProjectOwnerDataDialog ownerData = new ProjectOwnerDataDialog();
      list.Add(ownerData);
      SettingsPropertyDialog prefs = new SettingsPropertyDialog();
      list.Add(prefs);
      CyDialogDefaultsEventArgs e = new CyDialogDefaultsEventArgs();
      // The settings and plan pages load their saved defaults from their own plug-in config
      // categories before they are shown; the same e and planArgs objects are reused after OK to
      // write the values back.
      e.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Plugin, prefs), true];
      prefs.ReadDefaults(e);
      NewPlanData newPlanData = new NewPlanData();
      CyDialogDefaultsEventArgs planArgs = new CyDialogDefaultsEventArgs();
      planArgs.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Plugin, newPlanData), true];
      newPlanData.ReadDefaults(planArgs);
      list.Add(newPlanData);
      NewStoryData newStoryData = new NewStoryData();
      list.Add(newStoryData);
      NewRoofData newRoofData = new NewRoofData();
      list.Add(newRoofData);
      // Stays null in this method. CreateRoof skips all its cladding settings when it receives
      // null.
      SpecialCladdingData specialCladdingData = null;
      CyWizard dlg = new CyWizard();
      UnitFlags unitFlags = Unit.Flags;
      // The unit flags and the second unit entry are captured before the dialog opens, so the
      // cancel branch can put them back unchanged.
      Unit oldCMUnit = new Unit(Application.Settings.Unit.Units[1]);

      // Do the plan
      if (dlg.ShowDialog(Application.MDIWindow, list) == System.Windows.Forms.DialogResult.OK) {
        // copy the owner nad adres data to the exiting dialog in the project
        ProjectOwnerAdressData ownerAdressData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectOwnerAdressData)) as ProjectOwnerAdressData;
        // Each address set is copied only if the document already holds an object of that type;
        // otherwise that part of the page data is not stored.
        if (ownerAdressData != null) {
          ownerData.OwnerData.CopyValuesTo(ownerAdressData);
        }
        ProjectSiteAdressData siteAdressData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectSiteAdressData)) as ProjectSiteAdressData;
        if (siteAdressData != null) {
          ownerData.SideData.CopyValuesTo(siteAdressData);
        }
        ProjectPlannerAdressData plannerAdressData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectPlannerAdressData)) as ProjectPlannerAdressData;
        if (plannerAdressData != null) {
          ownerData.PlannerData.CopyValuesTo(plannerAdressData);
        }

        // save the settings
        if (newPlanData.SaveSettings) {
          newPlanData.WriteDefaults(planArgs);
        }
        if (prefs.SaveSettings) {
          prefs.WriteDefaults(e);
        }

        // Setup the main window
        var settings = Application.Settings;
        // Grid size and visibility from the settings page go straight into the application
        // settings.
        settings.Grid.GridSize = prefs.GridSize;
        settings.Grid.Enabled = prefs.ShowGrid;
        // UseImperial sets the CenturyMetre unit flag and its absence clears it, so the flag
        // always matches the page.
        if (prefs.UseImperial) {
          settings.Unit.Flags |= UnitFlags.CenturyMetre;
        }
        else {
          settings.Unit.Flags &= ~UnitFlags.CenturyMetre;
        }
        ViewMan2D viewMan = null;
        // The 2D view manager is reached through the active view's foil. If that foil is not a
        // BView2D, the scale and terrain steps below are skipped.
        BView2D bView = Application.ActiveView.ViewMap.ViewFoil as BView2D;
        if (bView != null) {
          viewMan = bView.View.ViewMap.ViewMan as ViewMan2D;
        }
        if (viewMan != null) {
          bView.ViewProps.Scale = prefs.Scale;
          // The manager's scale is written only when it differs from the new view scale beyond the
          // NearEqual tolerance.
          if (!Util.NearEqual(bView.ViewProps.Scale, viewMan.Scale)) {
            viewMan.Scale = bView.ViewProps.Scale;
          }
        }
        // Switch off terrain if applicable
        BEnvironment environment = AECManager.GetEnvironment(Application.ActiveDocument);
        // The terrain foil is added to the excluded foils at most once, and then visibility is
        // recomputed so the change shows.
        if (!prefs.ShowTerrain && viewMan != null) {
          if (!viewMan.ViewVisibilities.ExcludedFoils.Contains(environment.Terrain.Foil)) {
            viewMan.ViewVisibilities.ExcludedFoils.Add(environment.Terrain.Foil);
          }
          viewMan.AdjustVisibility();
        }
        // Open 3D View if applicable
        if (prefs.Open3DView) {
          // Set to true when any existing view already has a ViewMap3D; a 3D view is created only
          // if none was found.
          bool openNew3DView = false;
          foreach (IView view in Application.ActiveDocument.Views) {
            if (view.ViewMap is ViewMap3D) {
              openNew3DView = true;
              break;
            }
          }
          if (!openNew3DView) {
            Application.DocManager.New3DView();
            ViewMan3D viewMan3D = null;
            BView3D bView3D = Application.ActiveView.ViewMap.ViewFoil as BView3D;
            if (bView3D != null) {
              viewMan3D = bView3D.View.ViewMap.ViewMan as ViewMan3D;
            }
            // In 3D, terrain is hidden by excluding the document's FoilShell rather than the
            // terrain foil used in 2D, and again only once.
            if (!prefs.ShowTerrain && viewMan3D != null && !viewMan3D.ViewVisibilities.ExcludedFoils.Contains(Application.ActiveDocument.FoilShell)) {
              viewMan3D.ViewVisibilities.ExcludedFoils.Add(Application.ActiveDocument.FoilShell);
            }
            int neededWindows = openNew3DView ? 2 : 1;
            // The MDI children are tiled vertically only when their count equals neededWindows
            // exactly.
            if (Application.MDIForm.MdiChildren.Length == neededWindows) {
              Application.MDIForm.LayoutMdi(MdiLayout.TileVertical);
            }
          }
        }
        // For any room type except Free, a contour placement tool is pushed with all the page
        // data. This method does not build any geometry itself.
        if (prefs.RoomType != RoomType.Free) {
          ToolPlaceContour tool = new ToolPlaceContour(Application.ActiveDocument, Application.ActiveFoil, "", null, Tool.ExclusiveMode.None, newPlanData, newStoryData, newRoofData, specialCladdingData);
          Application.ActiveDocument.ToolStack.Push(tool, true);
        }
      }
      else {
        // On cancel, the captured unit entry and flags are restored in the settings and on the
        // static Unit.Flags, and the blank document created above is closed.
        Application.Settings.Unit.Units[1] = oldCMUnit;
        Application.Settings.Unit.Flags = unitFlags;
        Unit.Flags = unitFlags;
        // Close the document opened for the wizard
        if (!docClosedOnCancel) {
          Application.DocManager.CloseDocument(Application.MDIForm);
        }
      }
      // The wizard dialog is disposed after both the OK path and the cancel path.
      dlg.Dispose();
    }

    /// <summary>
    /// Clicked one of the images
    /// </summary>
    private static void Dlg_CarouselClicked(object sender, CarouselItemClickedEventArgs e) {
      // ItemName is treated as a file path; the project opens only if that file exists, otherwise
      // the click does nothing.
      if (System.IO.File.Exists(e.ItemName)) {
        Application.DocManager.OpenDocument(e.ItemName);
      }
    }

    /// <summary>
    /// Creates the structure to fill the new box
    /// </summary>
    /// <param name="origin">Base origin which refers to the poly</param>
    /// <param name="footprint">Polygon</param>
    /// <param name="newPlanData">Data about the plan</param>
    /// <param name="newStoryData">Data about the stories / floors</param>
    /// <param name="newRoofData">Data about roof</param>
    /// <param name="specialCladdingData">Special cladding, if applicable</param>
    internal static void CreateShapeStructureWithWalls(Vector3 origin, Poly2 footprint, NewPlanData newPlanData, NewStoryData newStoryData, NewRoofData newRoofData, SpecialCladdingData specialCladdingData) {
      Brivelin.CyCore.Document document = null;
      bool toggle = false;
      bool entryOpen = false;
      try {
        // prepare
        document = Application.ActiveDocument;
        // Everything up to CloseEntry is recorded as one undo step. On an exception the catch
        // closes the entry and enables the view managers again.
        document.DocUndoManager.OpenEntry(UndoManager.UndoType.UserEntry, ResourceHelper.GetString("strUndoInsertPlan"));
        entryOpen = true;
        // toggle records whether DisableAllViewMans actually disabled the view managers; only then
        // are they enabled again, both on the normal path and in the catch.
        toggle = document.DisableAllViewMans(ViewManEnableToggleFlags.Pick);
        var env = AECManager.GetEnvironment(document);
        BStory story;
        BaseObjectCollList allWalls, newWalls;
        BNorthArrow northArrow;

        // create the structure
        if (docClosedOnCancel) {
          // Reached only when a document was already active before the wizard. If the active story
          // already has walls, a new building with a default story is added and made current in
          // every view.
          BaseObjectCollList existingWalls = env.GetObjects(ObjectSearchScope.ActiveStory, env.CurrentBuilding, typeof(BaseWall));
          if (existingWalls.Count > 0) {
            // Clear the current building and the walls in it
            BBuilding oldBuilding = new BBuilding(document, env);
            BasePropertiesCollList oldBuildingPropsList = new BasePropertiesCollList();
            // The new building's generated ObjectName is saved before CopyValuesFrom and restored
            // after it, so the copied properties do not bring the current building's name along.
            string name = oldBuilding.Props.ObjectName;
            oldBuilding.Props.CopyValuesFrom(env.CurrentBuilding.Props);
            (oldBuilding.Props as BaseProperties).Parent = document;
            oldBuilding.Props.ObjectName = name;
            oldBuildingPropsList.Add(oldBuilding.Props);
            document.Insert(oldBuilding, env.Foil);
            StoryProperties props = new StoryProperties();
            props.ObjectName = ResourceHelper.GetString("strDefaultStoryName");
            BStory oldStory = new BStory(document, oldBuilding, props, oldBuilding.Props.BaseLevel, true);
            document.Insert(oldStory, env.Foil);
            env.AddBuilding(oldBuilding);
            oldBuilding.AddStory(oldStory);
            foreach (IView view in document.Views) {
              // Each view's active foil becomes the new building's current story foil.
              view.ViewMap.ActiveFoil = oldBuilding.CurrentStory.CurrentFoil;
            }
          }
        }

        // Add the walls around the merging plan
        story = env.CurrentBuilding.CurrentStory;
        // Builds one wall per footprint edge and closes the polygon: for points A, B, C, D the
        // edges are A-B, B-C, C-D and D-A, because the last index wraps to 0.
        for (int i = 0; i < footprint.Points.Count; i++) {
          Vector2 pnt = footprint.Points[i];
          Line3 edge = new Line3(new Vector3(pnt), new Vector3(footprint.Points[i < footprint.Points.Count - 1 ? i + 1 : 0]));
          // Wall properties come from the application's registered wall property list, with fresh
          // defaults read if none exist. The first layout layer gets the wizard's wall depth.
          BasePropertiesCollList wallpropslist = Application.BaseProps.FindBasePropertiesList(typeof(BaseWall));
          BaseWallProperties wallProps = wallpropslist.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties;
          BaseLayoutProperties layoutProps = new BaseLayoutProperties(typeof(BaseWall), 0, true);
          layoutProps.Layers[0].Width = newPlanData.WallDepth;
          if (wallProps == null) {
            // Create basic properties
            wallProps = new BaseWallProperties(typeof(BaseWall), 0, true);
            wallProps.ReadDefaults(new CyDialogDefaultsEventArgs(wallProps, false));
          }

          // Every wall takes the first story's height from the story page.
          wallProps.Height = newStoryData.StoryData[0].Height;
          // Add wall features for inserting
          List<BaseProperties> baseWallProps = new List<BaseProperties>();
          baseWallProps.Add(wallProps);
          baseWallProps.Add(layoutProps);
          // Each registered property that implements IAdditionalWallProperty is cloned for every
          // wall, so no wall shares that object with another.
          foreach (BaseProperties item in wallpropslist) {
            IAdditionalWallProperty addProp = item as IAdditionalWallProperty;
            if (addProp != null) {
              baseWallProps.Add(item.Clone() as BaseProperties);
            }
          }
          // Insert wall
          BaseWall wall = new BaseWall(document, story, edge.p1, edge.p2, 0, 0, baseWallProps);
          ((BGroup)story.CurrentFoil).AddBaseObject(wall);
          // Adding each wall to the open undo entry makes it part of the single undo step.
          document.DocUndoManager.AddElement(wall);
        }
        // Collects all walls of the story, not only the ones inserted above.
        allWalls = env.GetObjects(ObjectSearchScope.ActiveStory, story, typeof(BaseWall));
        newWalls = new BaseObjectCollList();

        // Intersect the walls
        foreach (IBaseObject baseObject in allWalls) {
          // Wall joining runs in passes that depend on each other. Each wall is extended against
          // the others with a 0.01 tolerance, filling newWalls; the story then takes the walls
          // with that list; layouts are intersected on every foil; and finally the inner segment
          // data is refreshed.
          BaseWall first = (BaseWall)baseObject;
          WallIntersector.AddOneWall(first, first.Foil, IntersectionMode.Extend, false, true, newWalls, 0.01);
        }
        // Insert the walls
        foreach (IBaseObject baseObject in allWalls) {
          BaseWall first = (BaseWall)baseObject;
          story.AddNewWall(first, newWalls);
        }
        foreach (IBaseObject baseObject in story.Foils.BaseObjectList) {
          BFoil foil = (BFoil)baseObject;
          WallLayoutIntersector.IntersectAll(foil, newWalls);
        }
        foreach (IBaseObject baseObject in allWalls) {
          BaseWall wall = (BaseWall)baseObject;
          wall.UpdateInnerSegmentData();
        }

        // The ceiling is updated first; the story height is then set from the first story entry.
        story.UpdateCeiling();
        // adjust story height
        story.Props.Height = newStoryData.StoryData[0].Height;

        // Insert new stories if applicable
        for (int i = 1; i < newStoryData.StoryData.Count; i++) {
          // Entry 0 is the story built above, so only entries from index 1 add stories. Each new
          // level is the previous top story's level plus its height; for example, level 0 and
          // height 2.8 put the second story at 2.8.
          StoryInfo storyInfo = newStoryData.StoryData[i];
          if (i != 0) {
            BStory bStory = env.CurrentBuilding.Stories[env.CurrentBuilding.Stories.Count - 1];
            StoryTransferProperties newStoryProps = new StoryTransferProperties(bStory);
            newStoryProps.StoryProps.Level = bStory.Height + bStory.Props.Level;
            newStoryProps.StoryProps.Height = storyInfo.Height;
            newStoryProps.StoryProps.ObjectName = storyInfo.Name;
            env.CurrentBuilding.AddStory(newStoryProps);
            // Last story enlarge if applicable
            if (i == newStoryData.StoryData.Count - 1) {
              BStory bS = env.CurrentBuilding.Stories[env.CurrentBuilding.Stories.Count - 1];
              // Only reached when there are at least two story entries, so a single-story plan is
              // never stretched. Example: level 5.6 plus height 2.6 gives 8.2; with a ridge height
              // of 9 the new height is 9 - 5.6 = 3.4.
              if (bS.Props.Level + bS.Height < newRoofData.RidgeHeight) {
                // The top story is stretched so that it reaches up to the ridge height. The new
                // height is measured from the top story's own level.
                bS.Height = newRoofData.RidgeHeight - bS.Props.Level;
              }
            }
          }
        }

        // Insert roof if not Flat
        if (newRoofData.RoofType != RoofWizardType.Flat && newRoofData.RoofType != RoofWizardType.Attic) {
          // inflate footprint according to wall thickness
          footprint.Inflate(newRoofData.AttikaRoof ? -0.5 * newPlanData.WallDepth : 0.5 * newPlanData.WallDepth);
          Poly3 footprint3 = new Poly3(footprint);
          // The roof footprint is lifted to the chosen story's level plus the roof height from the
          // roof page.
          footprint3.Translate(0, 0, env.CurrentBuilding.Stories[newRoofData.StoryIndex].Level + newRoofData.Height);
          CreateRoof(env.CurrentBuilding.Stories[newRoofData.StoryIndex], footprint3, newRoofData, specialCladdingData, false);
        }

        // Insert loft if applicable
        if (newRoofData.RoofType == RoofWizardType.Attic || newRoofData.AttikaRoof) {
          // For an attic or attika roof, every wall of the top story has its bearing depth set to
          // 0 and is updated one by one.
          allWalls = env.GetObjects(ObjectSearchScope.ActiveStory, env.CurrentBuilding.Stories[env.CurrentBuilding.Stories.Count - 1], typeof(BaseWall));
          foreach (IBaseObject baseObject in allWalls) {
            BaseWall first = (BaseWall)baseObject;
            first.Props.BearingDepth = 0;
            AECManager.UpdateOneWall(first, false);
          }

          if (newRoofData.RoofType == RoofWizardType.Attic) {
            // Get all floors in the story and change thie visu material to Dark Grey
            var allFloors = env.GetObjects(ObjectSearchScope.ActiveStory, env.CurrentBuilding.Stories[env.CurrentBuilding.Stories.Count - 1], typeof(BaseFloor));
            foreach (IBaseObject baseObject in allFloors) {
              BaseFloor floor = (BaseFloor)baseObject;
              // Floors with no first material or no visu material are skipped. The base texture is
              // cleared so that the grey colour shows.
              if (floor.FloorProps.Materials.Count > 0 && floor.FloorProps.Materials[0].VisuMaterial != null) {
                floor.FloorProps.Materials[0].VisuMaterial.BaseTexture = null;
                floor.FloorProps.Materials[0].VisuMaterial.BaseColor = new Color4(Color.DarkGray);
              }
            }
          }
        }

        // Clipping is enabled before the undo entry closes and updated after it closes.
        AECManager.EnableClipping();
        document.DocUndoManager.CloseEntry();
        AECManager.UpdateClipping(document);
        if (toggle) {
          document.EnableAllViewMans(true);
        }
        // The undo entry is closed from this point on, so a failure in the north arrow step does
        // not close it a second time in the catch.
        entryOpen = false;

        // Align north arrow
        northArrow = BNorthArrow.FindNorthArrow(document);
        // The arrow is removed from the view managers, rotated, then inserted again. It turns by
        // the target angle minus its stored one: a stored 0 rad and an alignment of 90 degrees
        // turn it by pi/2 about Z at its world position, and pi/2 is then stored.
        document.ViewManRemove(northArrow, true);
        northArrow.Rotate(((BVisuObject)northArrow).GetVisualizationObject().GetWorldPosition(), Vector3.unitZ, Util.DegreesToRadians(newPlanData.Alignment) - northArrow.Props.Rotation, false);
        northArrow.Props.Rotation = Util.DegreesToRadians(newPlanData.Alignment);
        document.ViewManInsert(northArrow, true);
      }
      catch (Exception ex) {
        Logging.Log(null, ex);
        // The undo entry is closed only if it was still open, which keeps CloseEntry from running
        // twice.
        if (entryOpen) {
          document.DocUndoManager.CloseEntry();
          if (toggle) {
            document.EnableAllViewMans(true);
          }
        }
      }
      // Reset after both a normal and a failed run.
      showWizardOnWizardMenu = false;
    }

    /// <summary>
    /// Returns the direction text to the given alignment
    /// </summary>
    /// <param name="alignment">Alignment in rad</param>
    /// <returns>Direction text</returns>
    internal static string GetAlignmentDirection(double alignment) {
      // The radians are converted to degrees and rounded, then mapped to 45-degree sectors keyed
      // South, SouthEast, East, and so on. For example, 1.0 rad rounds to 57 and gets the
      // SouthEast text. Negative values fall in the first sector; 360 or more use the plain
      // strDegrees format.
      int alignmentDegree = Util.RoundToInt(Util.RadiansToDegrees(alignment));
      if (alignmentDegree < 45) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesSouth");
      }
      else if (alignmentDegree >= 45 && alignmentDegree < 90) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesSouthEast");
      }
      else if (alignmentDegree >= 90 && alignmentDegree < 135) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesEast");
      }
      else if (alignmentDegree >= 135 && alignmentDegree < 180) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesNorthEast");
      }
      else if (alignmentDegree >= 180 && alignmentDegree < 225) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesNorth");
      }
      else if (alignmentDegree >= 225 && alignmentDegree < 270) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesNorthWest");
      }
      else if (alignmentDegree >= 270 && alignmentDegree < 315) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesWest");
      }
      else if (alignmentDegree >= 315 && alignmentDegree < 360) {
        return alignmentDegree + ResourceHelper.GetString("strDegreesSouthWest");
      }
      return string.Format(ResourceHelper.GetString("strDegrees"), alignmentDegree);
    }

    /// <summary>
    /// Creates the roof according to the given infos
    /// </summary>
    /// <param name="shape">Empty roof shape</param>
    /// <param name="footprint">Footprint used for insert</param>
    /// <param name="newRoofData">Data about the shape</param>
    /// <param name="specialCladdingData">Data about the roof cladding. If null default cladding is used</param>
    internal static void CreateRoof(BaseRoofShape shape, Poly3 footprint, NewRoofData newRoofData, SpecialCladdingData specialCladdingData) {
      try {
        RoofShapeProperties shapeProps = shape.RoofProps as RoofShapeProperties;
        // Returns without changes when the shape's properties are not RoofShapeProperties.
        if (shapeProps == null)
          return;
        // Set Atiika
        if (newRoofData.AttikaRoof) {
          // For an attika roof, materials 1 and 11 get clones of the default ceiling material. All
          // edge cladding parts are switched off, cladding thickness becomes 0.01, and the visu
          // materials are refreshed.
          shapeProps.Materials[1] = AECManager.MaterialDatabase.FindMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatCeilingCommon")).Clone() as AECMaterial;
          AECMaterial grey = AECManager.MaterialDatabase.FindMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatCeilingCommon")).Clone() as AECMaterial;
          ((AECMaterial)shapeProps.Materials[1]).CopyValuesFrom(grey);
          shapeProps.Materials[11] = AECManager.MaterialDatabase.FindMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatCeilingCommon")).Clone() as AECMaterial;
          shapeProps.CladdingProps.WithGuttering = false;
          shapeProps.CladdingProps.WithRidgeTiles = false;
          shapeProps.CladdingProps.WithValleyFlashing = false;
          shapeProps.CladdingProps.WithInternal = false;
          shapeProps.CladdingProps.WithVergeTiles = false;
          shapeProps.CladdingProps.CladdingThickness = 0.01;
          shape.UpdateVisuMaterials();
          ((AECMaterial)shapeProps.Materials[1]).LoadVisuMaterial();
        }

        // Add one section around the footprint
        var section = shapeProps.DefaultSection;
        // Creases of the default section are computed once; that section is then copied for each
        // footprint edge.
        section.CalcCreases();
        // SectionPropertiesList is indexed by edge, so it needs at least EdgeCount entries. Any
        // exception ends the loop, is logged at debug level, and leaves the sections added so far
        // on the shape.
        for (int i = 0; i < footprint.EdgeCount; i++) {
          NewRoofData.SectionProperties sectionProperties = newRoofData.SectionPropertiesList[i];
          var edge = footprint.GetEdge(i);
          Section newSection = new Section(section);
          newSection.ReferenceEdge = edge.Clone() as Line3;
          // baseHeight is the first crease height before SetCreaseData changes it; SetCreaseData
          // uses the difference to raise the inferior purlin.
          var baseHeight = newSection.RoofCreases[0].Height;
          // Create the first section
          newSection.Type = sectionProperties.SectionType;
          SetCreaseData(newSection, sectionProperties, baseHeight, newRoofData);
          var sectionProps = new RoofSectionProperties(typeof(BaseRoofSection), newSection, 0);
          BaseRoofSection baseSection = new BaseRoofSection(shape.Document, sectionProps);
          shape.AddChildElement(baseSection, false);
          Crease def = shapeProps.DefaultCrease as Crease;
          if (specialCladdingData != null) {
            // Exactly one cladding kind is enabled, following RoofCladdingType;
            // StandingDoubleSeamCloaking switches on the trapezoid cladding. The shape's default
            // crease is rewritten with the same values on every edge.
            def.TrapezCladding.Create = specialCladdingData.RoofCladdingType == RoofCladdingType.StandingDoubleSeamCloaking;
            def.StandingSeamCladding.Create = specialCladdingData.RoofCladdingType == RoofCladdingType.StandingSeamCladding;
            def.CorrugatedSheetCladding.Create = specialCladdingData.RoofCladdingType == RoofCladdingType.CorrugatedSheetCladding;
            if (def.TrapezCladding.Create) {
              def.TrapezCladding.LedgeHeight = specialCladdingData.Height;
              def.TrapezCladding.CntSegments = specialCladdingData.SegCount;
              def.TrapezCladding.SegmentWidth = specialCladdingData.SegmentWidth;
              def.TrapezCladding.LedgeWidthTop = specialCladdingData.UpperWidth;
              // The slope width is half the difference between the lower and upper widths; for
              // example, lower 0.2 and upper 0.1 give 0.05 per side.
              def.TrapezCladding.LedgeWidthSlope = (specialCladdingData.LowerWidth - specialCladdingData.UpperWidth) / 2;
            }
            else if (def.StandingSeamCladding.Create) {
              def.StandingSeamCladding.LedgeHeight = specialCladdingData.Height;
              def.StandingSeamCladding.SegmentWidth = specialCladdingData.SegmentWidth;
            }
            else if (def.CorrugatedSheetCladding.Create) {
              def.CorrugatedSheetCladding.LedgeHeight = specialCladdingData.Height;
              def.CorrugatedSheetCladding.LedgeWidth = specialCladdingData.SegmentWidth;
              def.CorrugatedSheetCladding.CntSegments = specialCladdingData.SegCount;
            }
          }

          shapeProps.IsHallConstruction = newRoofData.IsHallConstruction;
          for (int j = 0; j < newSection.RoofCreases.Count; j++) {
            // Create a new crease
            Crease crease = new Crease(sectionProps.Data);
            crease.CopyValuesFrom(newSection.RoofCreases[j]);
            crease.Rafter.MaxDistance = newRoofData.RafterDistance;
            crease.OnReconstructReferences();
            if (crease.HallPurlins != null) {
              crease.HallPurlins.CreateHallPurlin = newRoofData.IsHallConstruction;
              // The hall structure goes onto creases of Standard sections, and on the first edge
              // onto the shape's default crease too. MakeHallStructure reads specialCladdingData,
              // so hall construction needs cladding data.
              if (newRoofData.IsHallConstruction && crease.ParentSection.Type == RoofSectionType.Standard) {
                MakeHallStructure(crease, specialCladdingData, shapeProps, newRoofData.HallPitch, newRoofData.HallPurlinDistance);
              }
              if (i == 0 && newRoofData.IsHallConstruction) {
                MakeHallStructure(shapeProps.DefaultCrease as Crease, specialCladdingData, shapeProps, newRoofData.HallPitch, newRoofData.HallPurlinDistance);
              }
            }
            // The per-crease cladding follows the same mapping as the default crease above.
            if (specialCladdingData != null) {
              crease.TrapezCladding.Create = specialCladdingData.RoofCladdingType == RoofCladdingType.StandingDoubleSeamCloaking;
              crease.StandingSeamCladding.Create = specialCladdingData.RoofCladdingType == RoofCladdingType.StandingSeamCladding;
              crease.CorrugatedSheetCladding.Create = specialCladdingData.RoofCladdingType == RoofCladdingType.CorrugatedSheetCladding;
              if (crease.TrapezCladding.Create) {
                crease.TrapezCladding.LedgeHeight = specialCladdingData.Height;
                crease.TrapezCladding.CntSegments = specialCladdingData.SegCount;
                crease.TrapezCladding.SegmentWidth = specialCladdingData.SegmentWidth;
                crease.TrapezCladding.LedgeWidthTop = specialCladdingData.UpperWidth;
                crease.TrapezCladding.LedgeWidthSlope = (specialCladdingData.LowerWidth - specialCladdingData.UpperWidth) / 2;
              }
              else if (crease.StandingSeamCladding.Create) {
                crease.StandingSeamCladding.LedgeHeight = specialCladdingData.Height;
                crease.StandingSeamCladding.CntSegments = specialCladdingData.SegCount;
                crease.StandingSeamCladding.SegmentWidth = specialCladdingData.SegmentWidth;
              }
              else if (crease.CorrugatedSheetCladding.Create) {
                crease.CorrugatedSheetCladding.LedgeHeight = specialCladdingData.Height;
                crease.CorrugatedSheetCladding.LedgeWidth = specialCladdingData.SegmentWidth;
                crease.CorrugatedSheetCladding.CntSegments = specialCladdingData.SegCount;
              }
            }

            if (newRoofData.AttikaRoof) {
              // The crease height is replaced by the eaves height derived from the story's floor
              // height preset, and the inferior purlin support moves down by the same change; for
              // example, going from 0.5 to 0.3 lowers SuppHeight by 0.2.
              double formerCreaseHeight = crease.Height;
              crease.Height = crease.ParentSection.JampSillProps.SetEavesHeightTopCladding(shape.ParentStory.Props.FloorHeightPreset);
              crease.ParentSection.InferiorPurlin.SuppHeight -= formerCreaseHeight - crease.Height;
            }
            // Add the crease
            baseSection.AddNewCrease(crease);
          }
        }
      }
      catch (Exception ex) {
        // Logged at debug level under a fixed tag; sections already added stay on the shape.
        Logging.Log(null, "CreateShapeStructureWithRoofInfo", ex, LoggingType.Debug);
      }
    }

    /// <summary>
    /// Makes the hall structure form crease data
    /// </summary>
    /// <param name="crease">Crease to get the rafter data</param>
    /// <param name="specialCladdingData">Cladding data</param>
    /// <param name="shapeProps">Shape properties</param>
    /// <param name="hallPitch">pitch in hall and pultdach</param>
    /// <param name="hallPurlinDistance">Distance of the hall purlins</param>
    internal static void MakeHallStructure(Crease crease, SpecialCladdingData specialCladdingData, RoofShapeProperties shapeProps, double hallPitch, double hallPurlinDistance) {
      // Truss size and the crease's rafter size come from specialCladdingData and its default
      // crease. The hall pitch sets the truss top edge, and also the crease pitch unless the
      // crease is a verge.
      shapeProps.TrussWith = specialCladdingData.TrussWidth;
      shapeProps.TrussHeight = specialCladdingData.TrussHeight;
      crease.Rafter.Width = specialCladdingData.DefaultCrease.HallPurlins.PurlinWidth;
      crease.Rafter.Height = specialCladdingData.DefaultCrease.HallPurlins.PurlinHeight;
      shapeProps.TrussPitchTopEdge = hallPitch;
      if (!crease.IsVerge) {
        crease.Pitch = shapeProps.TrussPitchTopEdge;
      }
      // Rafters stay on as a component, while the hall purlin, inferior purlin and extra purlin
      // components are switched off. The section's inferior purlin object is still marked for
      // creation, and every template purlin is switched off.
      crease.SetComponentUsed(RoofComponentType.HallPurlin, false);
      crease.SetComponentUsed(RoofComponentType.Rafter, true);
      crease.ParentSection.InferiorPurlin.ToCreate = true;
      crease.SetComponentUsed(RoofComponentType.InferiorPurlin, false);
      crease.SetComponentUsed(RoofComponentType.ExtraPurlin, false);
      shapeProps.TrussE = specialCladdingData.TrussE;
      shapeProps.TrussE1 = specialCladdingData.TrussE1;
      crease.Rafter.CutType1 = eRafterCutType.Automatic;
      crease.Rafter.CutType2 = eRafterCutType.Angle;
      crease.RafterRidgeType = eRafterRidgeType.Direct;
      crease.RafterRidgeCutProjection = 0;
      // The approximate and the exact purlin distance both take the same hall purlin distance.
      crease.HallPurlins.CircaPurlinDistance = hallPurlinDistance;
      crease.HallPurlins.PurlinDistance = hallPurlinDistance;
      crease.HallPurlins.TypVarValue = specialCladdingData.DefaultCrease.HallPurlins.TypVarValue;
      foreach (TemplatePurlin purlin in crease.Purlins) {
        purlin.ToCreate = false;
      }
      if (crease.HallPurlins == null) {
        crease.HallPurlins = new HallPurlins(crease);
      }
      crease.HallPurlins.CreateHallPurlin = true;
    }


    /// <summary>
    /// Sets the data of the creases according to the given settings
    /// </summary>
    /// <param name="newSection">New section calculated relative to the footprint</param>
    /// <param name="sectionProperties">Properties about the section</param>
    /// <param name="baseheight">Height of the frist crease</param>
    /// <param name="newRoofData">Relevent roof set data</param>
    static void SetCreaseData(RoofSection newSection, NewRoofData.SectionProperties sectionProperties, double baseheight, NewRoofData newRoofData) {
      // Make the roof creases as desired
      for (int i = Util.Min(newSection.RoofCreases.Count, sectionProperties.CreaseInfoList.Count), j = 0; j < i; j++) {
        // Only the first min(section creases, crease infos) creases are set; for example, 4
        // creases and 2 infos change only creases 0 and 1.
        RoofCrease crease = newSection.RoofCreases[j];
        NewRoofData.CreaseInfo creaseInfo = sectionProperties.CreaseInfoList[j];
        if (newRoofData.IsHallConstruction) {
          // In hall construction the crease height ignores the crease info: 0 for PultHalle
          // sections and falssPitch for all others. Pitch and overhang still come from the info.
          crease.Height = crease.ParentSection.Type == RoofSectionType.PultHalle ? 0 : falssPitch;
        }
        else {
          crease.Height = creaseInfo.Height;
        }
        crease.Pitch = creaseInfo.Pitch;
        crease.Overhang = creaseInfo.Overhang;
      }

      if (!newRoofData.IsHallConstruction) {
        // Outside hall construction, the inferior purlin support grows by the roof offset plus the
        // change in the first crease's height; for example, offset 0.2, base height 0.0 and new
        // height 0.3 add 0.5.
        double extraHeight = newRoofData.RoofOffset + newSection.RoofCreases[0].Height - baseheight;
        newSection.InferiorPurlin.SuppHeight += extraHeight;
      }

      // The section is reinitialised, its parents are reset and its creases are recomputed after
      // the edits, so derived values follow the new heights and pitches.
      newSection.InitCreasesOfSection();
      newSection.SetParents();
      newSection.CalcCreases();
    }
    #endregion

  }
}
