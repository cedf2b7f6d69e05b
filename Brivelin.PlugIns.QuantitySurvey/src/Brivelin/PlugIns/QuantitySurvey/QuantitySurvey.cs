/*
 * Connects the quantity survey plug-in to the host application and turns user menu choices into
 * clipboard reports. Initialize checks the host, subscribes to document and view events, adds a
 * toolbox tab and the menu entries, and each menu callback then builds floor, wall-and-ceiling,
 * facade or roof report data. Document create and load subscribe OnObjectModified, which resets
 * the selection control's tree, and document close unsubscribes it; view create and close attach
 * or detach the wall context-menu hook on geo views. Every report path opens a building selection
 * dialog, reads the static ChosenBuildings list, gathers data per chosen building and exports only
 * when the report dialog returns OK. GetElementList builds one shared static list of quantity
 * nodes on first use and keeps a copy in ElementSnapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

using Brivelin.CyUtil.Collections;
using Brivelin.CyUtil.Licensing;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;

using static Brivelin.CyCore.Quantities.FormulaCreator;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Examples;
using Brivelin.CyPlugIn;
using Brivelin.PlugIns.QuantitySurvey.Dialogs;
using Brivelin.PlugIns.QuantitySurvey.Export;
using Brivelin.PlugIns.QuantitySurvey.Facade;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using Brivelin.PlugIns.QuantitySurvey.Roof;
using Foundation;
using ProjectTree;
using QuantitySurveyReportWriting;

using Application = Brivelin.CyCore.Application;


//*****************************************************************************************************************
//* Main class of the Cy PlugIn. this class must have the name "QuantitySurvey" and is derived of type IPlugIn.
//* This class gets loaded by the Brivelin Application (e.g. HotPlotter3D).
//*****************************************************************************************************************
namespace Brivelin.PlugIns.QuantitySurvey
  {
  /// <summary>
  /// Implements both the plug-in contract, for loading, menus and metadata, and the licence
  /// contract that the host queries separately.
  /// </summary>
  public class QuantitySurvey : IPlugIn, ILicenseComponent
    {
    #region Private Data Members

    /// <summary>
    /// Licence key passed to LicenseHelper by TrialDaysLeft and TrialExpired; ReadLicenseFile uses
    /// ApplicationIdentifier instead.
    /// </summary>
    private readonly static Guid mVSDashLicenseCode = new Guid("{9A5B3A9D-D32B-4B82-9CA7-BC968BCE8ED0}");

    private string                        mHelpFile;
    /// <summary>
    /// Created in Initialize, so the document and object event handlers below need Initialize to
    /// have run before the host raises those events.
    /// </summary>
    private QuantitySelectionControl      mQuantitySelectionControl;
    
    /// <summary>
    /// Static and shared by all plug-in instances; stays null until the first GetElementList call
    /// fills it.
    /// </summary>
    private static                        List<IQuantityNode> mElementList = null; // all the element that can contain quantity survey informations

    /// <summary>
    /// Copy of mElementList taken once, when the list is first built, so later changes made to
    /// mElementList through the returned reference do not reach this copy.
    /// </summary>
    internal static List<IQuantityNode>   ElementSnapshot = null;
    // Tells whether the element list is currently in use.
    internal static bool                  ElementListReady = false;
    #endregion
    
    #region Constants

    /// <summary>
    /// Passed to LicenseHelper.AddLicense by ReadLicenseFile and returned as ApplicationID, so both
    /// name the same application.
    /// </summary>
    private const string ApplicationIdentifier = "CACAD|QuantitySurvey";
    private const int TrialDays = 5;
    #endregion
    
    #region Constructors & IPlugIn Members

    //***********************************************************************************************************************************
    //*Constructor, which is needed by VSNet to write a menu entry for this plugin.
    //***********************************************************************************************************************************
    public QuantitySurvey()
      {
      // Metadata comes from the string resources; a missing resource name yields null here rather
      // than an exception.
      Description = ResourceHelper.GetString("PlugInDescription");
      Author      = ResourceHelper.GetString("PlugInAuthor");
      Name        = ResourceHelper.GetString("PlugInName");
      // Uses the assembly version, so the reported version follows the built assembly and not a
      // resource string.
      Version     = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      // Static property set by each instance constructor; the floor and wall-and-ceiling reports
      // read it later through CallQuantitySurveyReport.
      PrintSelection = new PrintSelection();
      }

    //***********************************************************************************************************************************
    //* This is called when the Brivelin Application has loaded the PlugIn.
    //***********************************************************************************************************************************
    public void Initialize(IPlugInHost plugInHost)
      {
      //* Verify the hostapplication.
      if (Application.AppGuid.Equals(new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}")) == false)
        throw new InvalidHostAppException();

      // Six host events are wired here; Dispose removes none of them.
      Application.DocManager.ActiveDocumentChanged += OnActiveDocumentChanged;
      Application.DocManager.DocumentCreated += OnDocumentCreated;
      Application.DocManager.DocumentClosed += OnDocumentClosed;
      Application.DocManager.DocumentLoaded += OnDocumentLoaded;
      Application.DocManager.ViewCreated += OnViewCreated;
      Application.DocManager.ViewClosed += OnViewClosed;
      
      // The same control instance lives in the toolbox item and is updated by every document
      // handler below.
      mQuantitySelectionControl = new QuantitySelectionControl();
      var quantitySelectionToolboxItem = new ToolboxItemData
        (mQuantitySelectionControl, ResourceHelper.GetString("strTabName"), ResourceHelper.LoadBitmap("imgTab"));

      Application.MDIParent.AddToolboxItem(quantitySelectionToolboxItem);

      // Parent entry with no callback of its own; its four sub-entries carry the actions and the
      // trailing numbers that are passed with them.
      var pm = new PlugInMenuEntry(this, Strings.strAreaCalculation, MenuCategories.AddIns, SubMenuCategories.SpecialTasks);
      pm.Activate = MenuEntryActivation.Always;
      pm.SubEntries = new List<PlugInMenuEntry>();

      var pmCollectionFloors = new PlugInMenuEntry(this, Strings.strFloorAreas, MenuCategories.AddIns, SubMenuCategories.SpecialTasks, OnPagePrintMode, 1);
      pm.SubEntries.Add(pmCollectionFloors);
      var pmCollectionWallsAndCeiling = new PlugInMenuEntry(this, Strings.strWallAndCeilingAreas, MenuCategories.AddIns, SubMenuCategories.SpecialTasks, OnWallsAndCeilingsMode, 2);
      pm.SubEntries.Add(pmCollectionWallsAndCeiling);
      var pmCollectionFacades = new PlugInMenuEntry(this, Strings.strFacadeAreas, MenuCategories.AddIns, SubMenuCategories.SpecialTasks, OnFacadeMode, 3);
      pm.SubEntries.Add(pmCollectionFacades);
      var pmCollectionRoofs = new PlugInMenuEntry(this, Strings.strRoofAreas, MenuCategories.AddIns, SubMenuCategories.SpecialTasks, OnRoofMode, 3);
      pm.SubEntries.Add(pmCollectionRoofs);

      // Only the parent entry is registered; the sub-entries reach the host through pm.SubEntries.
      plugInHost.MenuAddEntry(pm);

      //* Add the help file
      mHelpFile = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));

      // GetHelpFilePath may return null, and then no help entry is added, so OnHelp can only run
      // when mHelpFile is set.
      if (mHelpFile != null)
        {
        var pmHelp = new PlugInMenuEntry(this, ResourceHelper.GetString("PlugInName"), MenuCategories.Help, SubMenuCategories.PlugIns, OnHelp, 4);
        plugInHost.MenuAddEntry(pmHelp);
        }
      DissectionSettings.Enabled = false;
      }

    //***********************************************************************************************************************************
    //* This'll be called when Brivelin is closed and the PlugIn gets terminated.
    //***********************************************************************************************************************************
    public void Dispose()
      {}

    public string Description { get; private set; }
    public string Author { get; private set; }
    public string Name { get; private set; }
    public string Version { get; private set; }
    #endregion

    #region ILicenseComponent Members

    public string ApplicationID { get { return ApplicationIdentifier; } }

    //***********************************************************************************************************************************
    //* Returns wether the plugin got licensed or not.
    //***********************************************************************************************************************************
    public bool IsLicensed
      {
      get
        {
        return true;
        }
      }

    /// <summary>
    /// Both trial properties ask LicenseHelper each time they are read; nothing is cached here.
    /// </summary>
    public int TrialDaysLeft { get { return LicenseHelper.TrialDaysLeft(mVSDashLicenseCode); } }
    public bool TrialExpired { get { return LicenseHelper.HasExpired(mVSDashLicenseCode); } }

    //***********************************************************************************************************************************
    //* Called when a License file got sent to the user.
    //* 
    //* Parameters:
    //*    path - Path to the license file.
    //* Returns:
    //*    0 - when the License check failed.
    //*    or a value greater than 0 when it succeded.
    //***********************************************************************************************************************************
    public int ReadLicenseFile(string path)
      {
      // Maps the boolean result to the integer contract: 1 when AddLicense accepts the file, 0
      // when it does not.
      return LicenseHelper.AddLicense(path, ApplicationIdentifier) ? 1 : 0; // A value greater than 0
      }

    #endregion

    /// <summary>
    /// Static, so the values shared between the dialogs and the report methods hold across all
    /// instances.
    /// </summary>
    internal static PrintSelection PrintSelection { get; set; }
    /// <summary>
    /// Read after BuildingSelection returns OK in every report mode, so it must hold a list by
    /// then; a null here would throw at the Count check.
    /// </summary>
    internal static List<string> ChosenBuildings {get; set; }

    #region Public Methods

    //***********************************************************************************************************************************
    //* Build the element list with all the elements in it, which we are intrested in!
    //***********************************************************************************************************************************
    public static List<IQuantityNode> GetElementList()
      {
      // Lazy initialisation: only the first call allocates the node list, and later calls return
      // that same instance.
      if (mElementList == null)
        {
        mElementList = new List<IQuantityNode>
          {
          new BuildingQuantityNode(),
          new StoryQuantityNode(),
          new RoomQuantityNode(),
          new WallQuantityElement(),
          new DoorQuantityNode(typeof(BaseDoor)),
          new SupportQuantityNode(),
          new WindowQuantityElement(typeof(BaseWindowConstruction)),
          new WindowQuantityElement(typeof(BaseWindow)),
          new CeilingQuantityNode(),
          new ChimneyQuantityNode(),
          new RoofQuantityNode(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape)),
          new RoofQuantityNode(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx)),
          new StripFoundationQuantityNode(),
          new FoundationQuantity()
          };
        
        // Snapshot is taken inside the null check, so it is made only when the list is first
        // built.
        ElementSnapshot = new List<IQuantityNode>(mElementList);
        }

        return mElementList;
      }

    #endregion

    #region Private Methods

    //***********************************************************************************************************************************
    //* To check if an object was modified and then we refresh the quantity survey selection.
    //***********************************************************************************************************************************
    void OnObjectModified(Document sender, BaseObjectEventArgs e)
      {
      // Changes to these element types return early and leave the tree as it is; a change to any
      // other object type rebuilds it.
      if (e.Sender is BaseLine ||
         e.Sender is BasePoly ||
         e.Sender is BaseMultiLines ||
         e.Sender is BText ||
         e.Sender is BaseGridElement ||
         e.Sender is BaseGridRowElement ||
         e.Sender is BaseGridColumnElement ||
         e.Sender is BaseWoodenBeam)
        return;
        
      // Rebuilds the selection tree from the current document state after the change.
      mQuantitySelectionControl.ResetTree();
      }

    //***********************************************************************************************************************************
    //* Called when the active Document is changed.
    //***********************************************************************************************************************************
    private void OnActiveDocumentChanged(DocumentEventArgs e)
      {
      // Follows the active document so the selection control always shows quantities of the
      // document in front.
      mQuantitySelectionControl.Document = e.Document;
      }

    //***********************************************************************************************************************************
    //* Called when a new Document is created.
    //***********************************************************************************************************************************
    private void OnDocumentCreated(DocumentEventArgs e)
      {
      // Subscribed for new documents here and for loaded documents in OnDocumentLoaded;
      // OnDocumentClosed removes the handler again.
      e.Document.DocumentBaseObjectModified += OnObjectModified;
      }

    //***********************************************************************************************************************************
    //* Called when a Document is closed.
    //***********************************************************************************************************************************
    private void OnDocumentClosed(DocumentEventArgs e)
      {
      // Clears the control only when no document remains; otherwise the ActiveDocumentChanged
      // handler sets the next one.
      if (Application.DocList.Count == 0)
        mQuantitySelectionControl.Document = null;

      // Removes the handler so a closed document no longer drives tree resets through this
      // plug-in.
      e.Document.DocumentBaseObjectModified -= OnObjectModified;
    }

    //***********************************************************************************************************************************
    //* Called when a Document is loaded.
    //***********************************************************************************************************************************
    private void OnDocumentLoaded(DocumentEventArgs e)
      {
      e.Document.DocumentBaseObjectModified += OnObjectModified;

      // Views that come with a loaded document get the same context-menu hook as newly created
      // views by reusing OnViewCreated.
      foreach (IView view in e.Document.Views)
        OnViewCreated(new ViewEventArgs(view));
      }

    //***********************************************************************************************************************************
    //* Called when a View is created.
    //***********************************************************************************************************************************
    private void OnViewCreated(ViewEventArgs e)
      {
      // Only geo view maps offer the additional-tasks hook; other view maps are skipped, and
      // OnViewClosed undoes the subscription with the same test.
      var viewMapGeo = e.View.ViewMap as ViewMapGeo;
      if (viewMapGeo != null)
        viewMapGeo.AddingAdditionalTasks += OnCallFacadeToolMenuEntry;
      }

    //***********************************************************************************************************************************
    //* Called when a View is closed.
    //***********************************************************************************************************************************
    private void OnViewClosed(ViewEventArgs e)
      {
      var viewMapGeo = e.View.ViewMap as ViewMapGeo;
      if (viewMapGeo != null)
        viewMapGeo.AddingAdditionalTasks -= OnCallFacadeToolMenuEntry;
      }

    //***********************************************************************************************************************************
    //* Is a Contet Menu Entry callable when a C.AEC.Wall.Object is right clicked.
    //***********************************************************************************************************************************
    void OnCalculateFacadeAreas(object sender, EventArgs e)
      {
      // Works on the first selected object, not on the object that opened the context menu, and
      // does nothing unless that object is a wall.
      if (Application.ActiveDocument.SelectedObjects.Count > 0 &&
         Application.ActiveDocument.SelectedObjects[0] is BaseWall)
        {
        // The opening-areas dialog must be confirmed before the facade is computed; cancelling it
        // ends the command.
        if (new CheckForDisregardedOpeningAreas().ShowDialog() == DialogResult.OK)
          {
          var wall = (BaseWall)Application.ActiveDocument.SelectedObjects[0];
          var formWallProps = new FacadeProperties(wall);
          // The properties dialog opens only when FacadeProperties found at least one wall for the
          // facade.
          if (formWallProps.Walls.Count > 0)
            formWallProps.ShowDialog();
          }
        }
      }

    //***********************************************************************************************************************************
    //* Method is called when ITools.Action gets executed.
    //***********************************************************************************************************************************
    private void OnPagePrintMode(IView sender, string e)
      {
      // Without an AEC environment in the active document there is nothing to measure, so the
      // command quietly returns.
      if(AECManager.GetEnvironment(Application.ActiveDocument) == null)
        return;

      // ChosenBuildings is read only after the dialog returns OK, and an empty choice produces no
      // report.
      if (new BuildingSelection().ShowDialog() == DialogResult.OK)
        {
        if (ChosenBuildings.Count > 0)
          {
          CallQuantitySurveyReport(QuantitySurveyReportData.ReportType.FloorAreas, PrintSelection, ChosenBuildings);
          }
        }
      }

    //***********************************************************************************************************************************
    //* Method is called when ITools.Action gets executed.
    //***********************************************************************************************************************************
    private void OnWallsAndCeilingsMode(IView sender, string e)
      {
      if (AECManager.GetEnvironment(Application.ActiveDocument) == null)
        return;

      if (new BuildingSelection().ShowDialog() == DialogResult.OK)
        {
        if (ChosenBuildings.Count > 0)
          {
          CallQuantitySurveyReport(QuantitySurveyReportData.ReportType.WallAndCeilingAreas, PrintSelection, ChosenBuildings);
          }
        }
      }

    //***********************************************************************************************************************************
    //* Method is called when ITools.Action gets executed.
    //***********************************************************************************************************************************
    private void OnFacadeMode(IView sender, string e)
      {
      var environment = AECManager.GetEnvironment(Application.ActiveDocument);
      if (environment == null)
        return;

      // Facade and roof modes pass true to BuildingSelection, while the floor and wall-and-ceiling
      // modes use the parameterless form.
      if (new BuildingSelection(true).ShowDialog() == DialogResult.OK)
        {
        if (ChosenBuildings.Count > 0)
          {
          // Facade data, with its bitmaps, is built only after the opening-areas dialog is
          // confirmed.
          if (new CheckForDisregardedOpeningAreas().ShowDialog() == DialogResult.OK)
            CallQuantitySurveyFacadeReport(CreateFacadesCollectionList(environment));
          }
        }
      }      

    //***********************************************************************************************************************************
    //* Method is called when ITools.Action gets executed.
    //***********************************************************************************************************************************
    private void OnRoofMode(IView sender, string e)
      {
      if (AECManager.GetEnvironment(Application.ActiveDocument) == null)
        return;

      if (new BuildingSelection(true).ShowDialog() == DialogResult.OK)
        {
        if (ChosenBuildings.Count > 0)
          {
          var roofInformationItemCollectionList = new List<RoofInformationItemCollection>();

          // Each document-wide search below repeats for every chosen building; an object is kept
          // when its story's building name matches the chosen name exactly.
          foreach (var chosenBuilding in ChosenBuildings)
            {
            var roofInformationItems = new RoofInformationItemCollection(chosenBuilding);

            foreach (var baseRoofShape in Application.ActiveDocument.FindBaseObjectsByType<FenviVan.MelvaTix.Elements.Roof.BaseRoofShape>())
              {
              // Buildings are matched by ObjectName, so two buildings with the same name would
              // both collect the same roofs.
              if (chosenBuilding == baseRoofShape.ParentStory.Building.Props.ObjectName)
                {
                var roofInformationItem = new RoofInformationItem(baseRoofShape);
                roofInformationItems.RoofInformationItems.Add(roofInformationItem);
                }
              }

            foreach(var baseRoofShapeEx in Application.ActiveDocument.FindBaseObjectsByType<FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx>())
              {
              if (chosenBuilding == baseRoofShapeEx.ParentStory.Building.Props.ObjectName)
                {
                var roofInformationItem = new RoofInformationItem(baseRoofShapeEx);
                roofInformationItems.RoofInformationItems.Add(roofInformationItem);
                }
              }

            foreach (var baseDormerShape in Application.ActiveDocument.FindBaseObjectsByType<FenviVan.MelvaTix.Elements.Roof.BaseDormerShape>())
              {
              if (chosenBuilding == baseDormerShape.ParentStory.Building.Props.ObjectName)
                {
                var roofInformationItem = new RoofInformationItem(baseDormerShape);
                roofInformationItems.RoofInformationItems.Add(roofInformationItem);
                }
              }

            // Each chosen building gets a collection even when it holds no roof, dormer or
            // extended roof shape.
            roofInformationItemCollectionList.Add(roofInformationItems);
            }

          if (roofInformationItemCollectionList.Count != 0)
            CallQuantitySurveyRoofReport(roofInformationItemCollectionList);
          }
        }
      }      

    //***********************************************************************************************************************************
    //* Method is called when ITools.Action gets executed.
    //***********************************************************************************************************************************
    private void OnHelp(IView sender, string e)
      {
      // Opens the table of contents of the help path found in Initialize.
      Help.ShowHelp(Application.MDIForm, mHelpFile, HelpNavigator.TableOfContents);
      }

    #region Create Tables
    //***********************************************************************************************************************************
    //* Is a Contet Menu Entry callable when a C.AEC.Wall.Object is right clicked.
    //***********************************************************************************************************************************
    void OnCallFacadeToolMenuEntry(BaseObject value, ContextMenu contextMenu)
      {
      // Only walls get the facade entry; for any other object the context menu stays unchanged.
      if (value is BaseWall)
        {
        MenuItem calculateFacadeAreasToolMenuEntry = new MenuItem(Strings.strCalculateFacadeAreas, OnCalculateFacadeAreas);
        contextMenu.MenuItems.Add(calculateFacadeAreasToolMenuEntry);
        }
      }

    /// <summary>
    /// Builds one facade collection per chosen building, each holding the facades of that
    /// building's outer walls together with a rendered bitmap.
    /// </summary>
    private static List<BuildingFacadesCollectionItem> CreateFacadesCollectionList(BEnvironment environment)
      {
      var buildingFacadesCollectionList = new List<BuildingFacadesCollectionItem>();

      foreach (var chosenBuilding in ChosenBuildings)
        {
        string theChosenBuilding = chosenBuilding;
        // First throws InvalidOperationException when no building in the environment has the
        // chosen name.
        var building = environment.Buildings.OfType<BBuilding>().First(a =>  a.Props.ObjectName==theChosenBuilding);
        var wallList = DetermineBuildingWalls(environment, building);
        var facadeWallInfos = new List<FacadeWallInfoCollection>();

        // Guids of walls already covered by a facade, so that each wall is used in at most one
        // facade of this building.
        var bitmapFacadeWallList = new List<Guid>();

        foreach (var wall in wallList)
          {
          // Example: walls A, B and C; if the facade built from A lists A and B in
          // WallsAlreadyTaken, B is skipped and only C starts a new facade.
          if (bitmapFacadeWallList.Contains(wall.ObjectGuid))
            continue;

          var facadeProperties = new FacadeProperties(wall);
          // Recorded before the Walls check, so walls taken by a facade without walls are still
          // skipped later.
          bitmapFacadeWallList.AddRange(facadeProperties.WallsAlreadyTaken);

          if (facadeProperties.Walls.Count > 0)
            {
            // The bitmap is attached only to facades that contain walls, because only those are
            // added to the report.
            facadeProperties.FacadeWallInfos.FacadeBitmap = CreateBitmap(facadeProperties);
            facadeWallInfos.Add(facadeProperties.FacadeWallInfos);
            }
          }

        var buildingFacadesCollectionItem = new BuildingFacadesCollectionItem(chosenBuilding, facadeWallInfos);
        buildingFacadesCollectionList.Add(buildingFacadesCollectionItem);
        }

      return buildingFacadesCollectionList;
      }

    //***********************************************************************************************************************************
    //* DetermineBuildingWalls
    //***********************************************************************************************************************************
    private static List<BaseWall> DetermineBuildingWalls(BEnvironment environment, BBuilding building)
      {
      var wallList = new List<BaseWall>();

      // Walls are gathered story by story, in the building's story order.
      foreach (BStory story in building.Stories)
        {
        // The search scope is limited to the given story, so walls of other stories are not
        // returned twice.
        var realWallList = environment.GetObjects(ObjectSearchScope.CurrentStory, story, typeof(BaseWall));
        if (realWallList.Count > 0)
          {
          foreach (BaseWall realWall in realWallList.OfType<BaseWall>())
            {
            // Keeps a wall when at least one of its sides is outside and has at least one segment;
            // walls with only inner sides are left out.
            if (realWall.WallSides.OfType<WallSide>().FirstOrDefault(a => a.Segments.Count > 0 && a.IsOutside()) != null)
              {
              wallList.Add(realWall);
              }
            }
          }
        }
      
      return wallList;
      }

    //***********************************************************************************************************************************
    //* CreateBitmap
    //***********************************************************************************************************************************
    private static Bitmap CreateBitmap(FacadeProperties facadeProperties)
      {
      // The form is never shown; it serves only as a drawing surface for DrawToBitmap.
      var form = new FrontViewForm();
      var drawObjects = new DefaultFrontViewObject(null);
      drawObjects.DisplayList = facadeProperties.GetDisplayList();

      // Form and bitmap share the 480 by 480 size, so the client area drawn below fits into the
      // bitmap.
      form.Size = new Size(480, 480);
      form.Insert(new BaseList<IFrontViewRepresentable>{drawObjects}, true);

      var graph = new Bitmap(480,480);
      // Renders the client area into the new bitmap, which the caller stores on the facade info
      // and which outlives the form.
      form.DrawToBitmap(graph, form.ClientRectangle);
      return graph;      
      }

    //***********************************************************************************************************************************
    //* CallQuantitySurveyReport()
    //***********************************************************************************************************************************
    private static void CallQuantitySurveyReport(QuantitySurveyReportData.ReportType reportType, PrintSelection printSelection , List<string> selectedBuildings)
      {
      // Quantities are collected before the dialog opens, so the data is gathered even when the
      // user then cancels.
      var collectedBuildingQuantities = new BuildingQuantityCollector(selectedBuildings).BuildingQuantityInfoList;

      var data = new QuantitySurveyReportData(reportType, printSelection)
                 {
                   QuantitySurveyList = collectedBuildingQuantities,
                   PrintDoc           = true
                 };
      // The writer is created before the dialog, and its Write call takes the data after any
      // changes the dialog made.
      var reportWriter = new QuantitySurveyDataWriter(data, true);

      // Export goes to the clipboard and runs only when the user confirms the report dialog.
      if (data.ShowDialog() == DialogResult.OK)
        reportWriter.Write(Brivelin.CyCore.Export.ExportMode.ExportToClipboard);
      }

    //***********************************************************************************************************************************
    //* CallQuantitySurveyFacadeReport()
    //***********************************************************************************************************************************
    private static void CallQuantitySurveyFacadeReport(List<BuildingFacadesCollectionItem> buildingFacadesCollectionList)
      {
      // Same dialog-then-clipboard flow as CallQuantitySurveyReport, but with the facade data and
      // writer types.
      var data = new QuantitySurveyReportDataFacades(buildingFacadesCollectionList)
                   {
                   PrintDoc = true
                   };
      var reportWriter = new QuantitySurveyReportWriterFacades(data, true);

      if (data.ShowDialog() == DialogResult.OK)
        reportWriter.Write(Brivelin.CyCore.Export.ExportMode.ExportToClipboard);
      }

    //***********************************************************************************************************************************
    //* CallQuantitySurveyRoofReport()
    //***********************************************************************************************************************************
    private static void CallQuantitySurveyRoofReport(List<RoofInformationItemCollection> roofInformationItemCollectionList)
      {
      // Same flow for roofs: the report dialog must return OK before the writer copies the report
      // to the clipboard.
      var data = new QuantitySurveyReportDataRoofs(roofInformationItemCollectionList)
                 {
                   PrintDoc = true
                 };
      var reportWriter = new QuantitySurveyReportWriterRoofs(data, true);

      if (data.ShowDialog() == DialogResult.OK)
        reportWriter.Write(Brivelin.CyCore.Export.ExportMode.ExportToClipboard);
      }

    #endregion
    #endregion

    /// <summary>
    /// A list of walls taken to avoid double creation
    /// </summary>
    public static readonly List<Guid> WallGuidList = new List<Guid>();

    }
  }
