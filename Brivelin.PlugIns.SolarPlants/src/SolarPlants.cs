/*
 * Registers a solar-plant plug-in with the host application. It checks the host, fills a shared
 * image list, and builds a tree of tool entries for pitched-roof plants, plant holes, flat-roof
 * solar areas, area holes, module grids and an evaluation tool. Their click handlers push
 * interactive tools onto the active document's tool stack. Document and object events refresh a
 * floating yield widget, whose value comes from a per-document BaseSolarData object that is found
 * or created in the document's internal foil, then rebuilt and computed. Static caches hold
 * mounting systems read lazily from configuration, 3D module and tray nodes with their 2D symbols,
 * and a profile and material for flat areas. Helpers fill combo boxes, look up module articles,
 * merge polygons and answer license queries.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.CyGUI;
using Brivelin.CyUtil.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.V2D;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Views;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.SolarPlants.Plants;
using System.Collections.Generic;

using FenviVan.MelvaTix.Elements.Roof;

using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.IO;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements.Profile;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore.Tools.Behavior;
using Brivelin.CyVisu;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed;
using Brivelin.PlugIns.SolarPlants.Flat.Tools;
using Brivelin.PlugIns.SolarPlants.Local;
using Brivelin.PlugIns.SolarPlants.Plants.Local;
using Brivelin.PlugIns.SolarPlants.Tools;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Resources;
using Brivelin.CyUtil.Licensing;
using Brivelin.CyUtil.IO;
using Brivelin.CyCore.Collections.Lang;
using Brivelin.CyCore.Licensing;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Application = Brivelin.CyCore.Application;
using WindingRule = Brivelin.CyMath.Util.WindingRule;

namespace Brivelin.PlugIns.SolarPlants
{
    /// <summary>
    /// Plug-in entry class. The constructor fills the shared image list and parses the tool ids,
    /// and Initialize then uses those indexes and ids to register tools, so the constructor must
    /// have run first. Most state is static, so static and instance handlers see the same widget,
    /// caches, parts-list control and config category.
    /// </summary>
    public class SolarPlants : IPlugIn, ILicenseComponent
    {
        #region Constructor

        /// <summary>
        /// Each Images.Add returns the position of the new image, so the order of the calls decides
        /// every stored index. Inserting or reordering an Add shifts the indexes that follow, and
        /// the tools registered in Initialize would then show other icons. Because toolImages and
        /// the index fields are static, building a second instance appends the images again and
        /// overwrites the indexes.
        /// </summary>
        public SolarPlants()
        {
            #region Images and Guids

            // Images are kept at 16 by 16 pixels with 32-bit colour; magenta is the mask colour
            // that most of the Add calls below pass as their second argument.
            toolImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            toolImages.ImageSize = new Size(16, 16);
            toolImages.TransparentColor = Color.Magenta;

            // The second argument of each Add is the mask colour for that bitmap: TransparentColor
            // (magenta) for most of them, Color.Transparent for several of the later ones.
            DrawImageIndex = toolImages.Images.Add(Resources.Images.imgSolarPlant16, toolImages.TransparentColor);
            PlantRoofCursorImageIndex = toolImages.Images.Add(Resources.Images.imgPlaceRoof, toolImages.TransparentColor);
            PanelSettingsImageIndex = toolImages.Images.Add(Resources.Images.imgSolarSettings, toolImages.TransparentColor);
            
            toolImages.Images.Add(Resources.Images.imgSolarPlantHole, toolImages.TransparentColor);
            PlantRoofHoleImageIndex = toolImages.Images.Add(Resources.Images.imgSolarPlantHole, toolImages.TransparentColor);
            HowPolygonImageIndex = toolImages.Images.Add(Resources.Images.imgHowPolygon, toolImages.TransparentColor);
            RemoveImageIndex = toolImages.Images.Add(Resources.Images.imgRemove, Color.Transparent);
            FlatImageIndex = toolImages.Images.Add(Resources.Images.imgFlat16, toolImages.TransparentColor);
            DrawAreaImageIndex = toolImages.Images.Add(Resources.Images.imgSolarArea, toolImages.TransparentColor);
            DrawAreaHoleImageIndex = toolImages.Images.Add(Resources.Images.imgSolarAreaHole, toolImages.TransparentColor);

            HowRectangleImageIndex = toolImages.Images.Add(Resources.Images.imgHowRectangle, toolImages.TransparentColor);
            HowPolygonImageIndex = toolImages.Images.Add(Resources.Images.imgHowPolygon, toolImages.TransparentColor);
            ChooseOutlineImageIndex = toolImages.Images.Add(Resources.Images.imgChooseOutline, toolImages.TransparentColor);
            ChoosePolyImageIndex = toolImages.Images.Add(Resources.Images.imgChoosePoly, Color.Transparent);
            RemoveImageIndex = toolImages.Images.Add(Resources.Images.imgRemove, Color.Transparent);

            SetGridImageIndex = toolImages.Images.Add(Resources.Images.imgSetGrid, Color.Transparent);
            SingleModuleImageIndex = toolImages.Images.Add(Resources.Images.imgSingle16, Color.Transparent);
            DoubleModuleImageIndex = toolImages.Images.Add(Resources.Images.imgDouble16, Color.Transparent);

            PlantOriginIconImageIndex = toolImages.Images.Add(Resources.Images.imgPlantSetOrigin, toolImages.TransparentColor);
            PlantRotateIconImageIndex = toolImages.Images.Add(Resources.Images.imgPlantRotateOrigin, toolImages.TransparentColor);
            DrawFlatImageIndex = toolImages.Images.Add(Resources.Images.imgFlat16, toolImages.TransparentColor);

            ModulesOnOffImageIndex = toolImages.Images.Add(Resources.Images.imgModulesOnOff, Color.Transparent);

            // Guids holds the ids as strings; they are parsed once here, so the click handlers can
            // compare the Guid they receive against these fields.
            SolarPlantToolGuid = new System.Guid(Guids.SolarPlantTool);
            ToolPlantHoleGuid = new System.Guid(Guids.ToolPlantHole);
            ToolHowHoleRectangleGuid = new System.Guid(Guids.ToolHowHoleRectangle);
            RotateOriginGuid = new System.Guid(Guids.RotateOrigin);
            SetOriginGuid = new System.Guid(Guids.SetOrigin);
            ToolAreaGuid = new System.Guid(Guids.ToolArea);
            ToolAreaHoleGuid = new System.Guid(Guids.ToolAreaHole);

            // Root folder for the plug-in's data files; TryLoadFlatModuleObjects reads the module
            // and tray models from a subfolder of it.
            dataPath = Path.Combine(GlobalConfig.AppPlugInPath, Strings.dirData);

            #endregion // Images and Guids
        }

        #endregion // Constructor

        #region Fields

        /// <summary>
        /// When false, the parts-list control resizes its grandparent control to its own width each
        /// time it becomes visible. PartListTab_GotFocus sets it back to false.
        /// </summary>
        private bool keepToolboxWidth;

        private readonly string name = Strings.strPlugInName;
        private readonly string description = Strings.strPlugInDescription;
        private readonly string author = Strings.strPlugInAuthor;
        /// <summary>
        /// Read from the executing assembly's version when the object is built, as a dotted string
        /// such as 1.2.0.0.
        /// </summary>
        private readonly string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Application id passed to LicenseHelper.AddLicense and returned by ApplicationID.
        /// </summary>
        private const string ApplicationIdentifier = "SolarPlants";

        /// <summary>
        /// Configuration key for the check mark of the widget menu entry. OnDocumentClosed writes
        /// it when the last document closes, and Initialize reads it back with false as the
        /// default.
        /// </summary>
        private const string ShowWidgetKey = "ShowWidget";

        /// <summary>
        /// Key LicenseHelper uses for the trial day count and the expiry check.
        /// </summary>
        private static readonly Guid LicenseGuid = new Guid("{0AD3CDDE-E671-4BC7-99D7-77B4B71D7F0C}");

        #region RibbonGroup

        /// <summary>
        /// One list shared by the ribbon group, the category, the toolbar and every tool, so all
        /// ToolImageIndex values refer to positions in this list.
        /// </summary>
        private static readonly ImageList toolImages = new ImageList();

        #endregion

        internal const double BaseToAxisDistance = 0d;

        internal enum FlatRoofType
        {
            Generic = 0
        }

        #region Image Indexes

        private static int DrawImageIndex;
        private static int PlantRoofCursorImageIndex;
        private static int PanelSettingsImageIndex;
        private static int PlantRoofHoleImageIndex;
        private static int HowRectangleImageIndex;
        private static int HowPolygonImageIndex;
        private static int RemoveImageIndex;
        private static int ModulesOnOffImageIndex;
        private static int FlatImageIndex;
        private static int DrawAreaImageIndex;
        private static int DrawAreaHoleImageIndex;
        private static int ChooseOutlineImageIndex;
        private static int ChoosePolyImageIndex;
        private static int SetGridImageIndex;
        private static int SingleModuleImageIndex;
        private static int DoubleModuleImageIndex;
        private static int PlantOriginIconImageIndex;
        private static int PlantRotateIconImageIndex;
        private static int DrawFlatImageIndex;

        #endregion

        #region Tool Guids

        private static Guid ToolAreaGuid;
        private static Guid ToolAreaHoleGuid;
        private static Guid SolarPlantToolGuid;
        private static Guid ToolPlantHoleGuid;
        private static Guid ToolHowHoleRectangleGuid;
        private static Guid RotateOriginGuid;
        private static Guid SetOriginGuid;

        #endregion

        /// <summary>
        /// Floating yield display. It is null while hidden, because HideSolarWidget closes and
        /// drops it and ShowSolarWidget creates a new one on demand. UpdateSolarWidget does nothing
        /// while it is null.
        /// </summary>
        private static SolarWidget solarWidget;

        #region Attribute

        /// <summary>
        /// Lazy cache behind AssemblySystems. It is filled from configuration on first access and
        /// reused after that; nothing in this class clears it.
        /// </summary>
        private static List<BaseRoofMountingSystem> mountingSystems = null;
        /// <summary>
        /// Config category returned by the host, holding the saved widget state. When the host
        /// returns null, the state is neither restored in Initialize nor saved in OnDocumentClosed.
        /// </summary>
        private static CyConfigCategory configCategory = null;

        #endregion

        #endregion // Fields

        #region IPlugIn Members

        public void Dispose()
        {
        }

        public string Description
        {
            get { return description; }
        }

        public string Author
        {
            get { return author; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Version
        {
            get { return version; }
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Registers everything the plug-in offers, and the order matters. The host check comes
        /// first, so nothing is registered in another application. The widget menu entry is added
        /// before the config lookup, because SolarWidgetEntryKey is needed to restore its check
        /// mark. Each parent tool gets its sub tools in SubOrHowTools before it is handed to the
        /// host.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            // Throws InvalidHostAppException when the running application's id differs from the
            // expected one; the exception leaves this method before any menu, event or tool is
            // registered.
            if (!Application.AppGuid.Equals(new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}")))
            {
                throw new InvalidHostAppException();
            }
            // Installs the builder on the static BaseSolarPlant hook before any tool that creates
            // plants is registered.
            BaseSolarPlant.SolarPlantbuilder = new SolarPlantBuilder();
            
            BaseRoofSolarPlantProperties.SystemSupportsOptLaying = true;

            // The three keys are added only when "DE" is missing, so they are not added a second
            // time when already present. All three country codes map to the same
            // SolarReimbursement type.
            if (!SolarReimbursementData.LocalDataTypes.ContainsKey("DE"))
            {
                SolarReimbursementData.LocalDataTypes.Add("DE", typeof(SolarReimbursement));
                SolarReimbursementData.LocalDataTypes.Add("AT", typeof(SolarReimbursement));
                SolarReimbursementData.LocalDataTypes.Add("GB", typeof(SolarReimbursement));
            }
            
            #region Menu

            // Checkable View3D menu entry whose click shows or hides the widget. Its key is kept
            // in SolarWidgetEntryKey, because the check mark is later read and set through that
            // key.
            PlugInMenuEntry viewSolarWidgetMenu = new PlugInMenuEntry(this, Strings.mnuViewSolarWidget, MenuCategories.View3D, SubMenuCategories.View3D_ViewSettings, new MenuEntryEventHandler(ShowSolarWidgetClick));
            viewSolarWidgetMenu.IsCheckable = true;
            viewSolarWidgetMenu.Activate = MenuEntryActivation.OnDocumentActivated;

            plugInHost.MenuAddEntry(viewSolarWidgetMenu);
            SolarWidgetEntryKey = viewSolarWidgetMenu.Key;
            #endregion

            #region Events

            // Moving or resizing the main window calls Relocate on the widget, if one exists.
            Application.MDIForm.ResizeEnd += new EventHandler(SolarWidgetResizeEnd);
            Application.MDIForm.Move += new EventHandler(SolarWidgetMove);

            // Document lifecycle events. Create and load may show the widget, close saves its
            // state once no document remains, and activation recomputes its value for the newly
            // active document.
            Application.DocManager.DocumentCreated += new DocumentEventHandler(OnDocumentCreated);
            Application.DocManager.DocumentLoaded += new DocumentEventHandler(OnDocumentLoaded);
            Application.DocManager.DocumentClosed += new DocumentEventHandler(OnDocumentClosed);
            Application.DocManager.ActiveDocumentChanged += new DocumentEventHandler(OnActiveDocumentChanged);

            // These are static events on Document, so they fire for every document. Each handler
            // checks the affected objects by type and refreshes the widget at most once per batch.
            Document.ChangedObjects += new ChangeObjectsEventHandler(OnChangedObjects);
            Document.InsertedObjects += new Document.InsertObjectsEventHandler(OnInsertedObjects);
            Document.RemovedObjects += new Document.RemoveObjectsEventHandler(OnRemovedObjects);

            ((CyDialogData)Application.Settings.Unit).AppliedToObject += new CyUpdateDialogEventHandler(OnSettingsUnitAppliedToObject);

            #endregion

            #region BaseProperties

            plugInHost.RegisterBasePropertiesObject(new SolarResultProperties());

            #endregion

            #region Config

            // The returned category is kept in configCategory. The saved ShowWidget flag, false by
            // default, sets the first check mark of the widget entry.
            configCategory = (CyConfigCategory)plugInHost.RegisterConfigCategory(this);

            if (configCategory != null)
            {
                Application.MDIParent.SetToolCheckedState(SolarWidgetEntryKey, configCategory.GetValue<bool>(ShowWidgetKey, false));
            }

            #endregion

            #region Flat

            // Id of the category that receives the roof, hole, evaluation, origin, rotation, area,
            // area-hole and grid entries through CategoryAddTool below.
            Guid SolarCategoryGuid = new Guid("{BE556621-0999-4459-87D1-B2B834912D68}");

            // Updates the host's tool with this id to the SubOrHow type; no other setting of that
            // tool is changed here.
            ToolsData flatTool = new ToolsData(new Guid(Guids.SolarPanelHowMatrix));
            flatTool.ToolType = ToolsData.TypeOfTool.SubOrHow;
            plugInHost.CategoryUpdateTool(flatTool);

            // Category object that collects the area, area-hole and grid entries. Its name also
            // labels the BaseSolarArea object category registered further down.
            CategoryToolsData solarAreaCategory = new CategoryToolsData(new Guid(Guids.SolarCategory));
            solarAreaCategory.CategoryPlugIn = this;
            solarAreaCategory.CategoryAndToolsImageList = toolImages;
            solarAreaCategory.CategoryImageIndex = FlatImageIndex;
            solarAreaCategory.CategoryName = Strings.strCategoryName;
            solarAreaCategory.CategoryToolTipText = solarAreaCategory.CategoryName;
            solarAreaCategory.DocumentRelated = true;
            solarAreaCategory.CategoryTools = new ToolsDataList();

            #endregion

            #region Plants

            // Ribbon group on the Drawing tab. It receives the roof tool, the flat-roof menu and
            // the evaluation tool.
            RibbonGroupData solarPlantsGroup = new RibbonGroupData("SolarPlantsMain");
            solarPlantsGroup.GroupText = Strings.strSolarPlantsPlural;

            // Category entry for roof plants, attached to BaseSolarPlant sub-type 0; its only sub
            // tool is solarPlantsHowTool.
            ToolsData solarPlantsMainTool = new ToolsData(SolarPlantToolGuid);
            solarPlantsMainTool.ToolName = Strings.strOnRoof;
            solarPlantsMainTool.ToolType = ToolsData.TypeOfTool.SubOrHow;
            solarPlantsMainTool.ToolImageIndex = DrawImageIndex;
            solarPlantsMainTool.ToolTipText = solarPlantsMainTool.ToolName;
            solarPlantsMainTool.AttachToBaseObjectType(typeof(BaseSolarPlant), 0);
            solarPlantsMainTool.SubOrHowTools = new ToolsDataList();

            // Ribbon counterpart of the category entry. Its click runs NewSolarPlantClick, which
            // starts a plant only when the Guid it receives equals Guids.SolarPlantTool.
            ToolsData solarPlantsTool = new ToolsData(new Guid(Guids.RoofMainTool));
            solarPlantsTool.ToolName = Strings.strOnRoof;
            solarPlantsTool.ToolType = ToolsData.TypeOfTool.HowToFunction;
            solarPlantsTool.ToolClickHandler = new ToolClickEventHandler(NewSolarPlantClick);
            solarPlantsTool.ToolImageIndex = DrawImageIndex;
            solarPlantsTool.ToolTipText = solarPlantsTool.ToolName;
            solarPlantsTool.AttachToBaseObjectType(typeof(BaseSolarPlant), 0);
            solarPlantsTool.SubOrHowTools = new ToolsDataList();

            // Evaluation entry: EvaluationToolClick rebuilds the document's solar data, shows its
            // dialog and then refreshes the widget.
            ToolsData manualHowTool = new ToolsData(new Guid("{500023BA-D15B-4F2D-A097-B9CB6F473520}"));
            manualHowTool.ToolName = Strings.strEvaluation;
            manualHowTool.ToolType = ToolsData.TypeOfTool.HowToFunction;
            manualHowTool.ToolImageIndex = PanelSettingsImageIndex;
            manualHowTool.ToolTipText = manualHowTool.ToolName;
            manualHowTool.ToolClickHandler += this.EvaluationToolClick;
            manualHowTool.SubOrHowTools = new ToolsDataList();

            // The same ToolsData instance is added to both the category tree and the ribbon tree,
            // so any later change to it shows in both places.
            ToolsData solarPlantsHowTool = new ToolsData(new Guid(Guids.SolarPlantHowRoof));
            solarPlantsHowTool.ToolType = ToolsData.TypeOfTool.SubOrHow;
            solarPlantsHowTool.ToolName = Strings.strSolarPlantHowRoof;
            solarPlantsHowTool.ToolTipText = solarPlantsHowTool.ToolName;
            solarPlantsHowTool.ToolImageIndex = PlantRoofCursorImageIndex;
            solarPlantsHowTool.RibbonToolType = ToolsData.TypeOfTool.HowToFunction;
            solarPlantsHowTool.ToolClickHandler = new ToolClickEventHandler(NewSolarPlantClick);
            solarPlantsMainTool.SubOrHowTools.Add(solarPlantsHowTool);
            solarPlantsTool.SubOrHowTools.Add(solarPlantsHowTool);

            #endregion

            // The group must exist on the ribbon before RibbonTabAddTool and
            // RibbonTabAddExistingTool refer to it by GroupId.
            plugInHost.RibbonTabAddGroup(ApplicationRibbonTabs.Drawing.ToString(), solarPlantsGroup, toolImages);

            #region Holes

            BaseObject.CursorRequest += new BaseObject.CursorRequestEventHandler(OnHandleCursorRequest);

            // Popup menu for the roof ribbon tool. It reuses the same three hole entries that are
            // listed under solarPlantHole.
            ToolsData roofPlantHoleRibbon = new ToolsData(new Guid(Guids.RoofPlantHoleRibbonMenu));
            roofPlantHoleRibbon.ToolName = Strings.strSolarPlantHoleToolName;
            roofPlantHoleRibbon.ToolType = ToolsData.TypeOfTool.SubMenu;
            roofPlantHoleRibbon.ToolImageIndex = PlantRoofHoleImageIndex;
            roofPlantHoleRibbon.ToolTipText = roofPlantHoleRibbon.ToolName;
            roofPlantHoleRibbon.SubOrHowTools = new ToolsDataList(3);

            // Category parent of the roof hole entries. Its id, ToolPlantHoleGuid, is the only
            // value the three hole handlers accept.
            ToolsData solarPlantHole = new ToolsData(ToolPlantHoleGuid); 
            solarPlantHole.ToolName = Strings.strSolarPlantHoleToolName; 
            solarPlantHole.ToolType = ToolsData.TypeOfTool.SubOrHow; 
            solarPlantHole.RibbonToolType = ToolsData.TypeOfTool.SubMenu; 
            solarPlantHole.ToolImageIndex = PlantRoofHoleImageIndex; 
            solarPlantHole.ToolTipText = solarPlantHole.ToolName; 
            solarPlantHole.SubOrHowTools = new ToolsDataList(3);

            // The rectangle, polygon and remove entries follow one pattern: each is added both to
            // the category parent and to the ribbon popup.
            ToolsData tToolHowHoleRectangle = new ToolsData(ToolHowHoleRectangleGuid); 
            tToolHowHoleRectangle.ToolName = Strings.strToolHowRectangle; 
            tToolHowHoleRectangle.ToolType = ToolsData.TypeOfTool.SubOrHow; 
            tToolHowHoleRectangle.ToolImageIndex = HowRectangleImageIndex; 
            tToolHowHoleRectangle.ToolTipText = tToolHowHoleRectangle.ToolName; 
            tToolHowHoleRectangle.ToolClickHandler += PlantHoleHowRectangle;
            solarPlantHole.SubOrHowTools.Add(tToolHowHoleRectangle);
            roofPlantHoleRibbon.SubOrHowTools.Add(tToolHowHoleRectangle);

            ToolsData tToolHowHolePolygon = new ToolsData(new Guid(Guids.ToolHowHolePolygon)); 
            tToolHowHolePolygon.ToolName = Strings.strToolHowPolygon; 
            tToolHowHolePolygon.ToolType = ToolsData.TypeOfTool.SubOrHow; 
            tToolHowHolePolygon.ToolImageIndex = HowPolygonImageIndex; 
            tToolHowHolePolygon.ToolTipText = tToolHowHolePolygon.ToolName; 
            tToolHowHolePolygon.ToolClickHandler += PlantHoleHowPoly;
            solarPlantHole.SubOrHowTools.Add(tToolHowHolePolygon);
            roofPlantHoleRibbon.SubOrHowTools.Add(tToolHowHolePolygon);

            ToolsData tToolHowHoleRemove = new ToolsData(new Guid(Guids.ToolHowHoleRemove)); 
            tToolHowHoleRemove.ToolName = Strings.strToolHowRemove; 
            tToolHowHoleRemove.ToolType = ToolsData.TypeOfTool.SubOrHow; 
            tToolHowHoleRemove.ToolImageIndex = RemoveImageIndex; 
            tToolHowHoleRemove.ToolTipText = tToolHowHoleRemove.ToolName; 
            tToolHowHoleRemove.ToolClickHandler += PlantHoleHowRemove;
            solarPlantHole.SubOrHowTools.Add(tToolHowHoleRemove);
            roofPlantHoleRibbon.SubOrHowTools.Add(tToolHowHoleRemove);

            #endregion

            #region Plants

            // Adds the three roof entries to the solar category, each with its sub tools already
            // attached.
            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, solarPlantsMainTool);
            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, solarPlantHole);
            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, manualHowTool);

            plugInHost.RibbonTabAddTool("", DrawImageIndex, toolImages, solarPlantsTool, ApplicationRibbonTabs.Drawing, solarPlantsGroup.GroupId);
            // Attaches the hole popup to the roof ribbon tool, which is found by its tool id in
            // string form.
            plugInHost.RibbonToolAddPopupMenu(toolImages, roofPlantHoleRibbon, solarPlantsTool.ToolID.ToString(), false);

            #endregion

            #region Flat 

            #region Flat

            // Flat-roof ribbon sub-menu. It collects the area, origin, rotation, area-hole and
            // grid entries, and several of them are also registered in the solar category.
            ToolsData tFlatTool = new ToolsData(new Guid(Guids.FlatRoofPlant)); 
            tFlatTool.ToolName = Strings.strFlatRoof; 
            tFlatTool.RibbonToolType = ToolsData.TypeOfTool.SubMenu; 
            tFlatTool.ToolImageIndex = DrawFlatImageIndex; 
            tFlatTool.DisplayStyle = ToolsData.ToolStyle.Label; 
            tFlatTool.SubOrHowTools = new ToolsDataList();

            // Area entry with four drawing methods. Its handlers accept only ToolAreaGuid as the
            // clicked id, and a right click on any of the methods opens the distance dialog in
            // ToolAreaDistanceRightClick.
            ToolsData areaTool = new ToolsData(ToolAreaGuid);
            areaTool.ToolName = Strings.strSolarAreaSingular; 
            areaTool.ToolType = ToolsData.TypeOfTool.SubMenu; 
            areaTool.ToolImageIndex = DrawAreaImageIndex; 
            areaTool.ToolTipText = areaTool.ToolName;
            areaTool.SubOrHowTools = new ToolsDataList(4);
            areaTool.AttachToBaseObjectType(typeof(BaseSolarArea), 0);

            solarAreaCategory.CategoryTools.Add(areaTool);
            tFlatTool.SubOrHowTools.Add(areaTool);

            ToolsData toolHowAreaRectangle = new ToolsData(new Guid(Guids.ToolHowAreaRectangle));
            toolHowAreaRectangle.ToolName = Strings.strToolHowRectangle;
            toolHowAreaRectangle.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowAreaRectangle.ToolImageIndex = HowRectangleImageIndex;
            toolHowAreaRectangle.ToolTipText = toolHowAreaRectangle.ToolName;
            toolHowAreaRectangle.ToolClickHandler += ToolAreaRectangleClick;
            toolHowAreaRectangle.ToolRightClickHandler += ToolAreaDistanceRightClick;
            areaTool.SubOrHowTools.Add(toolHowAreaRectangle);

            ToolsData toolHowAreaPolygon = new ToolsData(new Guid(Guids.ToolHowAreaPolygon));
            toolHowAreaPolygon.ToolName = Strings.strToolHowPolygon;
            toolHowAreaPolygon.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowAreaPolygon.ToolImageIndex = HowPolygonImageIndex;
            toolHowAreaPolygon.ToolTipText = toolHowAreaPolygon.ToolName;
            toolHowAreaPolygon.ToolClickHandler += ToolAreaPolygonClick;
            toolHowAreaPolygon.ToolRightClickHandler += ToolAreaDistanceRightClick;
            areaTool.SubOrHowTools.Add(toolHowAreaPolygon);

            ToolsData toolHowChooseOutline = new ToolsData(new Guid(Guids.ToolHowChooseOutline));
            toolHowChooseOutline.ToolName = Strings.strToolHowChooseOutline;
            toolHowChooseOutline.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowChooseOutline.ToolImageIndex = ChooseOutlineImageIndex;
            toolHowChooseOutline.ToolTipText = toolHowChooseOutline.ToolName;
            toolHowChooseOutline.ToolClickHandler += ToolAreaChooseOutlineClick;
            toolHowChooseOutline.ToolRightClickHandler += ToolAreaDistanceRightClick;
            areaTool.SubOrHowTools.Add(toolHowChooseOutline);

            ToolsData toolHowChoosePoly = new ToolsData(new Guid(Guids.ToolHowChoosePoly));
            toolHowChoosePoly.ToolName = Strings.strToolHowChoosePoly;
            toolHowChoosePoly.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowChoosePoly.ToolImageIndex = ChoosePolyImageIndex;
            toolHowChoosePoly.ToolTipText = toolHowChoosePoly.ToolName;
            toolHowChoosePoly.ToolClickHandler += ToolAreaChoosePolyClick;
            toolHowChoosePoly.ToolRightClickHandler += ToolAreaDistanceRightClick;
            areaTool.SubOrHowTools.Add(toolHowChoosePoly);

            // The origin and rotation entries both push a SetGridOriginTool; they differ only in
            // the cursor type passed to it.
            ToolsData setPlantOrigin = new ToolsData(SetOriginGuid);
            setPlantOrigin.ToolName = Strings.strToolPlantSetOrigin;
            setPlantOrigin.ToolType = ToolsData.TypeOfTool.HowToFunction;
            setPlantOrigin.ToolImageIndex = PlantOriginIconImageIndex;
            setPlantOrigin.ToolTipText = setPlantOrigin.ToolName;
            setPlantOrigin.DisplayStyle = ToolsData.ToolStyle.Label;
            setPlantOrigin.ToolClickHandler = new ToolClickEventHandler(PlantOriginSetIconClick);
            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, setPlantOrigin);
            tFlatTool.SubOrHowTools.Add(setPlantOrigin);

            ToolsData PlantRotateOrigin = new ToolsData(RotateOriginGuid);
            PlantRotateOrigin.ToolName = Strings.strToolPlantRotate;
            PlantRotateOrigin.ToolType = ToolsData.TypeOfTool.HowToFunction;
            PlantRotateOrigin.ToolImageIndex = PlantRotateIconImageIndex;
            PlantRotateOrigin.ToolTipText = PlantRotateOrigin.ToolName;
            PlantRotateOrigin.DisplayStyle = ToolsData.ToolStyle.Label;
            PlantRotateOrigin.ToolClickHandler = new ToolClickEventHandler(PlantRotateOriginIconClick);
            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, PlantRotateOrigin);
            tFlatTool.SubOrHowTools.Add(PlantRotateOrigin);

            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, areaTool);

            // Area hole entry. Its rectangle, polygon and remove handlers accept only
            // ToolAreaHoleGuid.
            ToolsData tAreaHoleTool = new ToolsData(ToolAreaHoleGuid);
            tAreaHoleTool.ToolName = Strings.strToolAreaHole;
            tAreaHoleTool.ToolType = ToolsData.TypeOfTool.SubMenu;
            tAreaHoleTool.ToolImageIndex = DrawAreaHoleImageIndex;
            tAreaHoleTool.ToolTipText = tAreaHoleTool.ToolName;
            tAreaHoleTool.SubOrHowTools = new ToolsDataList(3);
            tAreaHoleTool.AttachToBaseObjectType(typeof(BaseSolarArea), 0);

            solarAreaCategory.CategoryTools.Add(tAreaHoleTool);
            tFlatTool.SubOrHowTools.Add(tAreaHoleTool);

            ToolsData toolHowHoleRectangle = new ToolsData(new Guid(Guids.ToolHowHoleRectangleFlat));
            toolHowHoleRectangle.ToolName = Strings.strToolHowRectangle;
            toolHowHoleRectangle.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowHoleRectangle.ToolImageIndex = HowRectangleImageIndex;
            // The tool tip is taken from the roof hole tool, whose name is the same resource
            // string as this entry's ToolName.
            toolHowHoleRectangle.ToolTipText = tToolHowHoleRectangle.ToolName;
            toolHowHoleRectangle.ToolClickHandler += ToolAreaHoleRectangleClick;
            tAreaHoleTool.SubOrHowTools.Add(toolHowHoleRectangle);

            ToolsData toolHowHolePolygon = new ToolsData(new Guid(Guids.ToolHowHolePolygonFlat));
            toolHowHolePolygon.ToolName = Strings.strToolHowPolygon;
            toolHowHolePolygon.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowHolePolygon.ToolImageIndex = HowPolygonImageIndex;
            toolHowHolePolygon.ToolTipText = tToolHowHolePolygon.ToolName;
            toolHowHolePolygon.ToolClickHandler += ToolAreaHolePolyClick;
            tAreaHoleTool.SubOrHowTools.Add(toolHowHolePolygon);

            ToolsData toolHowHoleRemove = new ToolsData(new Guid(Guids.ToolHowHoleRemoveFlat));
            toolHowHoleRemove.ToolName = Strings.strToolHowRemove;
            toolHowHoleRemove.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowHoleRemove.ToolImageIndex = RemoveImageIndex;
            toolHowHoleRemove.ToolTipText = tToolHowHoleRemove.ToolName;
            toolHowHoleRemove.ToolClickHandler += ToolAreaHoleRemoveClick;
            tAreaHoleTool.SubOrHowTools.Add(toolHowHoleRemove);

            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, tAreaHoleTool);

            // Grid sub-menu with one entry per module layout. ToolModuleClick selects the standard
            // flat system key and ToolModuleOppositeClick the opposed one, before the grid tool
            // starts.
            ToolsData setGrid = new ToolsData(new Guid(Guids.ToolSetGrid));
            setGrid.ToolName = Strings.strToolSetGrid;
            setGrid.ToolType = ToolsData.TypeOfTool.SubMenu;
            setGrid.ToolImageIndex = SetGridImageIndex;
            setGrid.ToolTipText = setGrid.ToolName;
            setGrid.SubOrHowTools = new ToolsDataList(2);
            solarAreaCategory.CategoryTools.Add(setGrid);
            tFlatTool.SubOrHowTools.Add(setGrid);

            ToolsData toolModule0 = new ToolsData(new Guid(Guids.ToolModule0));
            toolModule0.ToolName = Strings.strModule0;
            toolModule0.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolModule0.ToolImageIndex = SingleModuleImageIndex;
            toolModule0.ToolTipText = toolModule0.ToolName;
            toolModule0.ToolClickHandler += ToolModuleClick;
            setGrid.SubOrHowTools.Add(toolModule0);

            ToolsData toolModule1 = new ToolsData(new Guid(Guids.ToolModule1));
            toolModule1.ToolName = Strings.strModule1;
            toolModule1.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolModule1.ToolImageIndex = DoubleModuleImageIndex;
            toolModule1.ToolTipText = toolModule1.ToolName;
            toolModule1.ToolClickHandler += ToolModuleOppositeClick;
            setGrid.SubOrHowTools.Add(toolModule1);

            ToolsData toolHowModuleRemove = new ToolsData(new Guid(Guids.ToolHowModuleRemove));
            toolHowModuleRemove.ToolName = Strings.strToolHowRemoveModule;
            toolHowModuleRemove.ToolType = ToolsData.TypeOfTool.SubOrHow;
            toolHowModuleRemove.ToolImageIndex = RemoveImageIndex;
            toolHowModuleRemove.ToolTipText = toolHowModuleRemove.ToolName;
            toolHowModuleRemove.ToolClickHandler += ToolRemoveModuleClick;

            plugInHost.CategoryAddTool(SolarCategoryGuid, Guid.Empty, toolImages, setGrid);

            // Adds the flat menu to the same ribbon group, then places the evaluation tool there
            // as well, referring to it by its id.
            plugInHost.RibbonTabAddTool("", FlatImageIndex, toolImages, tFlatTool, ApplicationRibbonTabs.Drawing, solarPlantsGroup.GroupId);
            plugInHost.RibbonTabAddExistingTool(manualHowTool.ToolID.ToString(), ApplicationRibbonTabs.Drawing.ToString(), solarPlantsGroup.GroupId);

            #endregion

            #endregion

            // Add PlugIn toolbar to Application (Create and Register)
            ToolbarToolsData toolbarToolsData = new ToolbarToolsData(ApplicationToolbars.View3D);
            // The View3D toolbar gets a single tool, the modules on/off toggle. The same tool is
            // also placed on the quick access toolbar by its id.
            toolbarToolsData.ParentPlugIn = this;
            toolbarToolsData.ToolbarToolsImageList = toolImages;
            toolbarToolsData.ToolbarTools = new ToolsDataList(1);

            #region Modules On/Off

            // Create a Tool
            ToolsData modulesOnOff = new ToolsData(new Guid(Guids.ModulesOnOff));
            modulesOnOff.ToolName = Strings.strModulesOnOff;
            modulesOnOff.ToolType = ToolsData.TypeOfTool.HowToFunction;
            modulesOnOff.ToolImageIndex = ModulesOnOffImageIndex;
            modulesOnOff.ToolTipText = "";
            modulesOnOff.DisplayStyle = ToolsData.ToolStyle.Image;
            modulesOnOff.ToolClickHandler = new ToolClickEventHandler(ModulesOnOffClick);

            // Register the Tool
            toolbarToolsData.ToolbarTools.Add(modulesOnOff);

            #endregion

            // Add Tools to App
            plugInHost.ToolbarAddTools(toolbarToolsData);
            plugInHost.QuickAccessToolBarAddExistingTools(modulesOnOff.ToolID);

            // Register Area as a baseobject type
            BaseObjectCategory objectCategory = new BaseObjectCategory(null, solarAreaCategory.CategoryName, true, true, true);
            // Registers BaseSolarArea under a category named after the flat tool category. The
            // generic row elements below are registered in a child category of it.
            Application.RegisterBaseObjectType(objectCategory, typeof(BaseSolarArea), Strings.strSolarAreaPlural, true);

            // Register the base properties which are needed to generate the gui
            // Dialog for the specific object
            plugInHost.RegisterBasePropertiesObject(new SolarAreaProperties());
            // Sub-type index 0 holds the area and flat properties, while the row properties below
            // use index 1, the value RowPropertiesIndex names.
            plugInHost.RegisterBasePropertiesObject(new GenericFlatProperties(typeof(BaseSolarArea), 0));

            #region Generic Flat

            BaseObjectCategory genericObjectCategory = new BaseObjectCategory(objectCategory, Strings.strSolarModulRowElementPlural, true, true, true);
            Application.RegisterBaseObjectType(genericObjectCategory, typeof(GenericFlatElement), Strings.strModule0, true);
            Application.RegisterBaseObjectType(genericObjectCategory, typeof(GenericFlatOpposedElement), Strings.strModule1, true);

            plugInHost.RegisterBasePropertiesObject(new SolarModulRowProperties(typeof(BaseSolarArea), 1));

            #endregion

            #region PartsList

            // Register Parameters of Bill of Materials/Material and Cost calculator for certain object type
            // for displaying it in Editing-Dialog
            plugInHost.RegisterBasePropertiesObject(new SolarPlantPartsListProperties(typeof(BaseSolarArea), 0));

            #endregion

            #region Roof

            plugInHost.RegisterBasePropertiesObject(new RoofMountingProfileSystemProperties());

            plugInHost.RegisterBasePropertiesObject(new BaseSolarPanelProperties(typeof(BaseSolarPlant), 0));
            plugInHost.RegisterBasePropertiesObject(new SolarPlantPartsListProperties(typeof(BaseSolarPlant), 0));

            BaseSolarPlantProperties objectProps = new BaseSolarPlantProperties();
            plugInHost.RegisterBasePropertiesObject(objectProps);

            // The flag is set on the instance that was just registered, so the registered
            // properties object carries it.
            objectProps.AllowBuildingAtBorderArea = true;

            plugInHost.RegisterBasePropertiesObject(new BaseNcBeamProperties(typeof(BeamCouplingPurlin), 0, true));
            plugInHost.RegisterBasePropertiesObject(new TrapezoidaleProperties(typeof(TrapezoidaleElement), true));

            #endregion

            #region PartsList

            // Parts-list control shown as a toolbox tab. Its export click opens the export dialog
            // through ShowSolarPlantsPartsListExport, and UpdatePartsList rebuilds its content for
            // a plant.
            partsListHandlingControl = new PartsListHandlingControl();
            partsListHandlingControl.PartsListExportClick += ShowSolarPlantsPartsListExport;

            ToolboxItemData aItemData = new ToolboxItemData(partsListHandlingControl, Strings.strTabName, Resources.Images.imgSolar16);

            Application.MDIParent.AddToolboxItem(aItemData);
            // Focus on the tab clears keepToolboxWidth, and each later visibility change may then
            // widen the control's grandparent.
            aItemData.Control.Enter += new System.EventHandler(PartListTab_GotFocus);
            aItemData.Control.VisibleChanged += new EventHandler(PartListControlVisibilityChanged);

            #endregion

            // Static event on BaseProperties. OnAddingDialogPages adds the plant and panel pages
            // whenever a properties dialog is put together.
            BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(OnAddingDialogPages);
        }

        #endregion // Initialize

        #region Construction of Plant

        #region

        /// <summary>
        /// Opens a new 2D view at scale 50 that shows only the plant's foil and only BaseSolarPlant
        /// objects. The new view is taken as the last entry of document.Views after NewCustomView.
        /// Any exception, including those thrown by the null checks, is logged and null is
        /// returned.
        /// </summary>
        public IView CreatePlantView(Document document, BaseSolarPlant solarPlant)
        {
            try
            {
                if (document == null)
                {
                    throw new BaseArgumentNullException("document");
                }

                if (solarPlant == null)
                {
                    throw new BaseArgumentNullException("solarPlant");
                }

                if (Application.MDIParent == null)
                {
                    throw new BaseNullReferenceException("Application.MDIParent");
                }
                ViewManGraphics newViewMan = new ViewManGraphics(document, Matrix4.identityMatrix);
                newViewMan.ViewVisibilities.SetFoilVisible(solarPlant.Foil);
                // All types are hidden first and BaseSolarPlant is made visible afterwards; in the
                // reverse order the second call would hide the plants again.
                newViewMan.ViewVisibilities.SetNoTypesVisible();
                newViewMan.ViewVisibilities.SetBaseObjectTypeVisible(typeof(BaseSolarPlant));

                // Create an empty Foil for the new View
                View2DProperties view2DProps = new View2DProperties(false);
                view2DProps.Scale = 50;

                BView2D objectView2d = new BView2D(null, document, view2DProps.ObjectName, new WorkingPlane(view2DProps.ObjectName));
                objectView2d.Properties.Add(view2DProps);
                Application.DocManager.NewCustomView(document, newViewMan, objectView2d, null, null);

                return document.Views[document.Views.Count - 1];
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }

            return null;
        }

        /// <summary>
        /// Starts interactive panel removal by pushing a ToolRemovePanel for the active view's foil
        /// onto that view's document tool stack. Exceptions, including those from the null checks,
        /// are logged and not rethrown.
        /// </summary>
        public void DeleteSolarPanel(Document document, BaseSolarPlant solarPlant)
        {
            try
            {
                if (document == null)
                {
                    throw new BaseArgumentNullException("document");
                }

                if (solarPlant == null)
                {
                    throw new BaseArgumentNullException("solarPlant");
                }

                IView iView = Application.ActiveView;

                if (iView == null)
                {
                    throw new BaseNullReferenceException("Application.ActiveView");
                }

                ToolRemovePanel toolRemove = new ToolRemovePanel(document, iView.ActiveFoil);
                iView.Document.ToolStack.Push(toolRemove, true);
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception); 
            }
        }

        #endregion

        #region Orientation

        /// <summary>
        /// A change to the unit settings refreshes the widget for the active document.
        /// </summary>
        private static void OnSettingsUnitAppliedToObject(object sender, CyUpdateDialogEventArgs args)
        {
            UpdateSolarWidget(Application.ActiveDocument);
        }

        /// <summary>
        /// Rounds the angle to an integer, then to the nearest multiple of 45, and appends the text
        /// of that compass sector; 0 and 360 both mean south. Example: 113 gives 113 / 45 = 2 and
        /// 113 % 45 = 23, which is not below 22.5, so the case is 135 and the north-east text is
        /// used. For 100 the remainder is 10, so the case is 90 and the text is east. The text
        /// starts with the unrounded angle.
        /// </summary>
        internal static string GetOrientationText(double angle)
        {
            int sector = Convert.ToInt32(angle) / 45;
            // The remainder is an integer, so remainders up to 22 round down and 23 or more round
            // up. Angles from 360 to 382 give 360, which means south; from 383 on they give 405 or
            // more, which have no case and return an empty string. From -44 to 0 the case is 0;
            // -45 and below match no case.
            switch (Convert.ToInt32(angle) % 45 < 22.5 ? sector * 45 : (sector + 1) * 45)
            {
                case 0:
                case 360:
                    return angle + Strings.strDegreesSouth;
                case 45:
                    return angle + Strings.strDegreesSouthEast;
                case 90:
                    return angle + Strings.strDegreesEast;
                case 135:
                    return angle + Strings.strDegreesNorthEast;
                case 180:
                    return angle + Strings.strDegreesNorth;
                case 225:
                    return angle + Strings.strDegreesNorthWest;
                case 270:
                    return angle + Strings.strDegreesWest;
                case 315:
                    return angle + Strings.strDegreesSouthWest;
                default:
                    return string.Empty;
            }
        }
        #endregion

        #endregion

        #region Flat

        #region Fields

        // current selected Flat-system type for new plant generation
        internal const string DefaultFlatSystemPath = "GenericFlatRoof";

        /// <summary>
        /// Key of the flat system used for new grids. ToolAreaSetGridBox sets it to
        /// FlatRoofAreaIndexKey or FlatRoofAreaIndexOppositeKey just before it pushes the grid
        /// tool, so the value reflects the layout that was clicked last.
        /// </summary>
        private static string currentFlatSystemPath = DefaultFlatSystemPath;

        internal static int selectedModuleIndex = 1;

        internal static string CurrentFlatSystemPath
        {
            get { return currentFlatSystemPath; }
            set { currentFlatSystemPath = value; }
        }

        #endregion

        #region CreateFlatPlant

        /// <summary>
        /// Builds detection args that include only BaseSolarArea. FlatDetectionArgs keeps one
        /// shared instance, built when the type is initialised.
        /// </summary>
        static ObjectDetectionArgs CreateFlatDetectionArgs()
        {
            ObjectDetectionArgs detectionArgs = new ObjectDetectionArgs();

            detectionArgs.IncludeTypes.Add(typeof(BaseSolarArea));

            return detectionArgs;
        }

        /// <summary>The sub-type the row properties of solar areas are registered under.</summary>
        internal const int RowPropertiesIndex = 1;

        internal static string FlatRoofAreaIndexKey = "SolarPlants\\GenericFlatStandard";
        internal static string FlatRoofAreaIndexOppositeKey = "SolarPlants\\GenericFlatOpposed";

        internal static readonly ObjectDetectionArgs FlatDetectionArgs = CreateFlatDetectionArgs();
        #endregion

        #region Guid Events

        /// <summary>
        /// Refreshes the widget once if any inserted object is a panel, plant, roof or solar area;
        /// the loop stops at the first match.
        /// </summary>
        private static void OnInsertedObjects(Document document, InsertObjectsEventArgs args)
        {
            bool bFound = false;

            foreach (IBaseObject objects in args.Objects)
            {
                if (objects is BaseSolarPanel || objects is BaseSolarPlant || objects is BaseRoof || objects is BaseSolarArea)
                {
                    bFound = true;
                    break;
                }
            }

            if (bFound)
            {
                UpdateSolarWidget(document);
            }
        }
        #endregion

        #region Solar Plant Flat

        /// <summary>
        /// Pushes the grid origin tool, then an area chooser limited to BaseSolarArea, so the
        /// chooser ends on top of the stack, above the tool that uses its choice. When the id
        /// passed in is empty, the solar category is activated first through InvokeToolClickEvent.
        /// </summary>
        private static void PlantOriginSetIconClick(IView view, Guid plantOriginTool)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (plantOriginTool.Equals(Guid.Empty))
            {
                Application.MDIParent.InvokeToolClickEvent(Guids.SolarCategory);
            }

            Tool setOriginTool = new GridTools.SetGridOriginTool(view.Document, view.ActiveFoil, eCursorGridOriginType.setOrigin);
            view.Document.ToolStack.Push(setOriginTool, false);

            ToolChooseObject chooseToolInside = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty, true);
            chooseToolInside.DetectionArgs.IncludeTypes.Add(typeof(BaseSolarArea));
            view.Document.ToolStack.Push(chooseToolInside, true);
        }
        /// <summary>
        /// Same sequence as PlantOriginSetIconClick but with the rotate cursor type, so setting and
        /// rotating the origin share one grid tool class.
        /// </summary>
        private static void PlantRotateOriginIconClick(IView view, Guid plantOriginTool)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (plantOriginTool.Equals(Guid.Empty))
            {
                Application.MDIParent.InvokeToolClickEvent(Guids.SolarCategory);
            }

            Tool setOriginTool = new GridTools.SetGridOriginTool(view.Document, view.ActiveFoil, eCursorGridOriginType.rotateOrigin);
            view.Document.ToolStack.Push(setOriginTool, false);

            ToolChooseObject chooseToolInside = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty, true);
            chooseToolInside.DetectionArgs.IncludeTypes.Add(typeof(BaseSolarArea));
            view.Document.ToolStack.Push(chooseToolInside, true);
        }
        #endregion

        #region Tools Flat3D

        /// <summary>
        /// Starts drawing a rectangular area: the area tool goes on the stack first and a plane
        /// chooser above it. Only clicks from the area entry (ToolAreaGuid) are handled, and the
        /// view must be a graphic view with a document.
        /// </summary>
        private static void ToolAreaRectangleClick(IView view, Guid tAreaToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (tAreaToolClick != ToolAreaGuid)
            {
                return;
            }

            Tool aTool = new ToolAreaRectangle(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, false);

            Tool choosePlaneTool = new ToolChoosePlane(view.Document, view.ActiveFoil, string.Empty);
            view.Document.ToolStack.Push(choosePlaneTool, true);
        }

        /// <summary>
        /// Same as the rectangle handler, with a polygon area tool under the plane chooser.
        /// </summary>
        private static void ToolAreaPolygonClick(IView view, Guid tAreaToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (tAreaToolClick != ToolAreaGuid)
            {
                return;
            }

            Tool aTool = new ToolAreaPolygon(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, false);

            Tool choosePlaneTool = new ToolChoosePlane(view.Document, view.ActiveFoil, string.Empty);
            view.Document.ToolStack.Push(choosePlaneTool, true);
        }

        /// <summary>
        /// Also uses the polygon area tool, but places a ToolChooseContour above it instead of a
        /// plane chooser.
        /// </summary>
        private static void ToolAreaChooseOutlineClick(IView view, Guid tAreaToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (tAreaToolClick != ToolAreaGuid)
            {
                return;
            }

            Tool aTool = new ToolAreaPolygon(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, false);

            Tool chooseTool = new ToolChooseContour(view.Document, view.ActiveFoil, string.Empty);
            view.Document.ToolStack.Push(chooseTool, true);
        }

        /// <summary>
        /// Pairs the polygon area tool with a ToolChoosePoly on top. Unlike the other area
        /// handlers, the area tool here is pushed with true as well.
        /// </summary>
        private static void ToolAreaChoosePolyClick(IView view, Guid tAreaToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (tAreaToolClick != ToolAreaGuid)
            {
                return;
            }

            Tool aTool = new ToolAreaPolygon(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, true);

            Tool chooseTool = new ToolChoosePoly(view.Document, view.ActiveFoil, false, string.Empty);
            view.Document.ToolStack.Push(chooseTool, true);
        }

        /// <summary>
        /// Handles a right click on any area drawing method. It reads the last distance from the
        /// user-object config category of the area properties (0 when that category is missing) and
        /// lets the user edit it as a length. On OK the value is stored and passed to the top tool
        /// if that tool accepts a distance; Cancel changes nothing.
        /// </summary>
        private static void ToolAreaDistanceRightClick(IView view, Guid tAreaToolClick)
        {
            SolarAreaProperties areaProperties = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea), 0).GetTypedObject(typeof(SolarAreaProperties)) as SolarAreaProperties;
            double distance = 0;
            string categoryName = GlobalConfig.GetCategoryName(CyConfigCategoryType.UserObjects, areaProperties);
            CyConfigCategory distanceCategory = GlobalConfig.Categories[categoryName];
            if (distanceCategory != null)
            {
                distance = distanceCategory.GetValue<double>("Distance", 0);
            }

            EditValueDialog distanceDialog = new EditValueDialog(distance);
            distanceDialog.Description = Strings.strDistanceDescription;
            distanceDialog.Title = Strings.strDistanceTitle;
            distanceDialog.ValueType = NumericValueType.Length;

            if (distanceDialog.ShowDialog(Application.MDIWindow) == DialogResult.OK)
            {
                distance = distanceDialog.CurrentValue;
                if (distanceCategory == null)
                {
                    // The indexer called with true creates the category when it does not exist, so
                    // the first confirmed value can be saved.
                    distanceCategory = GlobalConfig.Categories[categoryName, true];
                }
                distanceCategory?.SetValue("Distance", distance);

                // Only the tool on top of the stack is updated. If it does not implement
                // IPolyAreaToolExtended, the value is only stored in the config.
                IPolyAreaToolExtended areaTool = view?.Document?.ToolStack.Peek() as IPolyAreaToolExtended;
                if (areaTool != null)
                {
                    areaTool.Distance = distance;
                }
            }
        }

        /// <summary>
        /// Area hole by rectangle: the hole tool goes below, and an area chooser limited to
        /// BaseSolarArea goes on top.
        /// </summary>
        private static void ToolAreaHoleRectangleClick(IView view, Guid tAreaToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (tAreaToolClick != ToolAreaHoleGuid)
            {
                return;
            }

            Tool aTool = new ToolAreaHoleRectangle(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, true);

            ToolChooseObject chooseToolInside = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty, true);
            chooseToolInside.DetectionArgs.IncludeTypes.Add(typeof(BaseSolarArea));
            view.Document.ToolStack.Push(chooseToolInside, true);
        }
        /// <summary>
        /// Polygon variant of the area hole handler, with the same chooser on top.
        /// </summary>
        private static void ToolAreaHolePolyClick(IView view, Guid tAreaToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (tAreaToolClick != ToolAreaHoleGuid)
            {
                return;
            }

            Tool aTool = new ToolAreaHolePolygon(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, true);

            ToolChooseObject chooseToolInside = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty, true);
            chooseToolInside.DetectionArgs.IncludeTypes.Add(typeof(BaseSolarArea));
            view.Document.ToolStack.Push(chooseToolInside, true);
        }

        /// <summary>
        /// Removing a hole needs no chooser, so only the removal tool is pushed.
        /// </summary>
        private static void ToolAreaHoleRemoveClick(IView view, Guid tAreaToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (tAreaToolClick != ToolAreaHoleGuid)
            {
                return;
            }

            Tool aTool;
            aTool = new ToolRemoveAreaHole(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, true);
        }

        /// <summary>
        /// The two module entries share ToolAreaSetGridBox and differ only in the flat system key
        /// they pass.
        /// </summary>
        private static void ToolModuleClick(IView view, Guid tAreaToolClick)
        {
            ToolAreaSetGridBox(view, FlatRoofAreaIndexKey);
        }
        private static void ToolModuleOppositeClick(IView view, Guid tAreaToolClick)
        {
            ToolAreaSetGridBox(view, FlatRoofAreaIndexOppositeKey);
        }
        /// <summary>
        /// Stores the flat system key, then pushes ToolSetGridFlex with an area chooser above it.
        /// The key is stored only after the view checks pass, so a click without a graphic view
        /// keeps the previous key.
        /// </summary>
        private static void ToolAreaSetGridBox(IView view, String key)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            currentFlatSystemPath = key;

            Tool aTool = new ToolSetGridFlex(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, false);

            ToolChooseObject chooseTool = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty, true);
            chooseTool.DetectionArgs.IncludeTypes.Add(typeof(BaseSolarArea));
            view.Document.ToolStack.Push(chooseTool, true);
        }

        /// <summary>
        /// Pushes the module removal tool on its own; no id check is made here.
        /// </summary>
        private static void ToolRemoveModuleClick(IView view, Guid toolRemoveModuleToolClick)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            Tool aTool;
            aTool = new ToolRemoveModule(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(aTool, true);

        }

        #endregion

        #region Tools EventHandler

        /// <summary>
        /// Evaluation first runs UpdateSolarPlants, which shows the results dialog modally, and
        /// then refreshes the widget for the same active document.
        /// </summary>
        private void EvaluationToolClick(IView view, Guid toolId)
        {
            UpdateSolarPlants(Application.ActiveDocument);
            UpdateSolarWidget(Application.ActiveDocument);
        }

        /// <summary>
        /// Toggles module visibility in this view. Plant visibility is kept as an excluded sub type
        /// with two flags: the first click creates it with flag 0 set, and later clicks flip flag 0
        /// and drop the entry once no flag is set. Panels are toggled alongside through
        /// ExcludedBaseObjectTypes, and AdjustVisibility then applies both changes.
        /// </summary>
        private void ModulesOnOffClick(IView view, Guid toolId)
        {
            VisibilitySubType plantSubType = view.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Find(subType => subType.BaseObjectType == typeof(BaseSolarPlant));
            if (plantSubType == null)
            {
                // Two flags are allocated; only flag 0 is toggled here, and flag 1 starts as
                // false.
                plantSubType = new VisibilitySubType(typeof(BaseSolarPlant), 2);
                plantSubType.Flags[0] = true;
                plantSubType.Flags[1] = false;
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Add(plantSubType);
            }
            else
            {
                plantSubType.Flags[0] = !plantSubType.Flags[0];
                // An entry whose flags are all false excludes nothing, so it is removed rather
                // than kept.
                if (!plantSubType.Flags.Any(flag => flag))
                {
                    view.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Remove(plantSubType);
                }
            }

            if (view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BaseSolarPanel)))
            {
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BaseSolarPanel));
            }
            else
            {
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BaseSolarPanel));
            }

            view.ViewMap.ViewMan.AdjustVisibility();
        }

        /// <summary>
        /// When width adjustment is enabled and the control is visible, sets the width of the
        /// control's grandparent from the control's own width; for example, a 300-pixel control
        /// gives 305.
        /// </summary>
        private void PartListControlVisibilityChanged(object sender, EventArgs e)
        {
            Control toolControl = sender as Control;

            if (!keepToolboxWidth)
            {
                if (toolControl?.Parent?.Parent != null && toolControl.Visible)
                {
                    // use the control width + 5 as the new width
                    toolControl.Parent.Parent.Width = toolControl.Width + 5;
                }
            }
        }

        /// <summary>
        /// Adds pages while a properties dialog is being built. Plant properties get a settings
        /// page and a 2D display page; panel properties get a panel page only when they belong to
        /// BaseSolarPlant. Pages go under args.ParentPageNode when it is set, else at the
        /// container's top level. Errors are logged with type Error.
        /// </summary>
        private static void OnAddingDialogPages(object sender, AddDialogPagesEventArgs args)
        {
            if (args?.PageDialog == null)
            {
                return;
            }

            try
            {
                if (sender is BaseSolarPlantProperties)
                {
                    SolarPlantPropertiesPage plantPage = new SolarPlantPropertiesPage();
                    plantPage.SetDataReference(sender as CyDialogData);
                    plantPage.ListImage = Resources.Images.imgSolarPlant32;
                    plantPage.TreeImage = Resources.Images.imgSolarPlant16;
                    if (args.ParentPageNode != null)
                    {
                        args.ParentPageNode.PageNodes.Add(plantPage);
                    }
                    else
                    {
                        args.PageContainer.PageNodes.Add(plantPage);
                    }

                    SolarPlantDisplayPropertiesPage displayPage = new SolarPlantDisplayPropertiesPage();
                    displayPage.SetDataReference(sender as CyDialogData);
                    displayPage.ListImage = Resources.Images.imgSolarPlant2D32;
                    displayPage.TreeImage = Resources.Images.imgSolarPlant2D16;
                    displayPage.Text = Strings.strSolar2dDisplay;
                    if (args.ParentPageNode != null)
                    {
                        args.ParentPageNode.PageNodes.Add(displayPage);
                    }
                    else
                    {
                        args.PageContainer.PageNodes.Add(displayPage);
                    }
                }
                else if (sender is BaseSolarPanelProperties)
                {
                    // Panel properties registered for other object types keep their default pages.
                    if (!((sender as BaseSolarPanelProperties).BaseObjectType == typeof(BaseSolarPlant)))
                    {
                        return;
                    }

                    SolarPanelPropertiesPage panelPage = new SolarPanelPropertiesPage();
                    panelPage.SetDataReference(sender as CyDialogData);
                    panelPage.ListImage = Resources.Images.imgBaseSolarPanel32;
                    panelPage.TreeImage = Resources.Images.imgBaseSolarPanel16;
                    panelPage.Text = ResourceHelper.GetString("strSolarPanelSingular");
                    if (args.ParentPageNode != null)
                    {
                        args.ParentPageNode.PageNodes.Add(panelPage);
                    }
                    else
                    {
                        args.PageContainer.PageNodes.Add(panelPage);
                    }

                    // replace the panel page of the roof construction plug-in
                    for (int i = 0; i < args.PageContainer.PageNodes.Count; i++)
                    {
                        CyPageNode pageNode = args.PageContainer.PageNodes[i];
                        // The page is matched by its full type name. Only the top-level nodes of
                        // PageContainer are searched, and the loop stops after the first removal,
                        // so the index loop never continues over a list that has just shrunk.
                        if (pageNode.DialogPage.GetType().FullName == "Brivelin.PlugIns.RoofConstruction.RoofPanels.SolarPanelPropertiesPage")
                        {
                            args.PageContainer.PageNodes.Remove(pageNode);
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Log(null, "AddingDialogPages", exception, LoggingType.Error);
            }
        }

        private static void OnHandleCursorRequest(BaseObject sender, CursorRequestEventArgs args)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns false for a missing graphics object or font, or when GetTextBoxDIN fails; the
        /// ref sizes then hold whatever that call left in them. For scaled text, the width is
        /// recomputed as aDistance times the world height (aDistance is 1 unless GetTextBoxDIN
        /// changes it), and the height keeps the measured aspect ratio plus 20 percent.
        /// </summary>
        internal static bool TryTextBoxDinLegacy(Graphics gr, Font textDrawFont, TextData textData, String testText, ref Double justifiedWidth, ref Double justifiedHeight)
        {
            // measures text which is supposed to be stretched into box when justified-Flag is set
            if (gr == null || textDrawFont == null)
            {
                return false;
            }

            Double aDistance = 1;
            if (V2DText.GetTextBoxDIN(gr, textDrawFont, testText, ref justifiedWidth, ref justifiedHeight, ref aDistance, false))
            {
                if (textData.Scaled)
                {
                    // Example: a measured box of 10 by 2 gives ratio 5; with aDistance 1 and
                    // WorldHeight 0.5, the width becomes 0.5 and the height 0.5 / 5 * 1.2 = 0.12.
                    // A height near zero uses ratio 1, so there is no division by zero.
                    var aDimRatio = Math.Abs(justifiedHeight) > 1e-05 ? justifiedWidth / justifiedHeight : 1;

                    justifiedWidth = aDistance * textData.WorldHeight;
                    justifiedHeight = justifiedWidth / aDimRatio;
                    justifiedHeight = justifiedHeight * 1.2;
                }

                return true;
            }
            return false;

        }
        
            /// <summary>
            /// Finds or creates the document's solar data, rebuilds and computes it, then shows its
            /// dialog modally. If the data reports IsEmpty after the dialog closes, it is removed
            /// from the document again.
            /// </summary>
            internal static void UpdateSolarPlants(Document document)
            {
                var aData = TryFindBaseSolarData(document) ?? TryCreateBaseSolarData(document);
                aData.Rebuild();
                aData.Compute(false);
                aData.ShowDialog(Application.MDIWindow);
                if (aData.IsEmpty)
                {
                    TryRemoveBaseSolarData(document);
                }
            }

        /// <summary>
        /// Whether the polygon lies inside the outer contour of the area's contour and outside its
        /// holes; if so it is added to the contour as a new hole.
        /// </summary>
        internal static bool IsInsideOuterContour(Poly3Ex contour, Poly3 polygon)
        {
            // A contour without rings accepts nothing. Each vertex must lie inside ring 0, the
            // outer boundary, and outside every later ring, the existing holes; any failing vertex
            // returns false with the contour unchanged. A polygon with no points passes the loop
            // and is added.
            if (contour.ContourCount == 0)
                return false;
            foreach (Vector3 point in polygon.Points)
            {
                if (!contour[0].IsPointInside(point))
                    return false;
                for (int i = 1; i < contour.ContourCount; i++)
                    if (contour[i].IsPointInside(point))
                        return false;
            }
            contour.AddHole(polygon);
            return true;
        }

        /// <summary>
        /// Merges noHolePoly into openPolyEx in the plane of openPolyEx. Both are moved into
        /// plane-local coordinates with the inverse plane matrix, united in 2D, and mapped back
        /// with the inverse of that matrix. openPolyEx is replaced only on success; every false
        /// return leaves it as it was.
        /// </summary>
        internal static bool TryStitchPolyExStitchedIntoSinglePoly3NotFrom(Poly3Ex openPolyEx, Poly3 noHolePoly)
        {
            // Unites the hole-free polygon with the first contour of the polygon
            if (noHolePoly == null || !noHolePoly.IsValid || openPolyEx.ContourCount == 0)
            {
                return false;
            }

            Matrix4 stitchTransMatInv = openPolyEx.GetPolygonPlane().CreateInverseMatrix();

            Poly3Ex stitchTransPoly3Ex = new Poly3Ex(openPolyEx);
            stitchTransPoly3Ex.Transform(stitchTransMatInv);

            Poly2Ex stitchTransPoly2Ex = new Poly2Ex(stitchTransPoly3Ex);
            Poly3 tNoHoleTransPoly3 = new Poly3(noHolePoly);
            tNoHoleTransPoly3.Transform(stitchTransMatInv);

            Poly2 transNoHolePoly2 = new Poly2(tNoHoleTransPoly3, AxisType.AxisUndefined);

            // No overlap: noHolePoly has no point inside the outer ring and no edge crossing it,
            // so there is nothing to unite.
            if (!stitchTransPoly2Ex.Contours[0].IsAnyPointInside(transNoHolePoly2) && !stitchTransPoly2Ex.Contours[0].IsIntersecting(transNoHolePoly2))
            {
                return false;
            }

            Poly2List poly2List = new Poly2List(1);
            poly2List.Add(transNoHolePoly2);

            // Union of the full polygon, holes included, with the new polygon; a null result
            // counts as failure.
            Poly2List stitchedPolys = Poly2Clipper.Clip(Poly2Clipper.OperationType.poly2UnionOpType, stitchTransPoly2Ex, poly2List);
            if (stitchedPolys == null)
            {
                return false;
            }

            stitchedPolys.RemoveEmptyPolygons(true);
            stitchedPolys.RemoveInvalidPolygons();

            Poly2 outerContour = null;
            // The result must contain exactly one counter-clockwise contour, which is taken as the
            // outer boundary. Zero such contours, or several (for example two separate islands),
            // reject the merge. All other contours are added afterwards as holes.
            int clockDirectionCC = 0;
            foreach (Poly2 contour in stitchedPolys)
            {
                if (contour.Winding == WindingRule.winding_CounterClockwise)
                {
                    outerContour = contour;
                    clockDirectionCC++;
                }
            }
            
            if (clockDirectionCC != 1 || outerContour == null)
            {
                return false;
            }
            
            // Cleared only after every check has passed, so the earlier returns never leave a
            // half-updated polygon.
            openPolyEx.Contours.Clear();

            Poly3 newOpenPoly3 = new Poly3(outerContour);
            // Inverting the inverse gives back the plane matrix, which returns the 2D result to
            // world coordinates.
            Matrix4 stitchTransMatrixResult = stitchTransMatInv.Inverse();
            newOpenPoly3.Transform(stitchTransMatrixResult);
            openPolyEx.Contours.Add(newOpenPoly3);

            foreach (Poly2 contour in stitchedPolys)
            {
                if (outerContour != contour)
                {
                    Poly3 holePoly3 = new Poly3(contour);
                    holePoly3.Transform(stitchTransMatrixResult);
                    openPolyEx.Contours.Add(holePoly3);
                }
            }
            
            return true;
        }

        /// <summary>
        /// Loads the module, its BL variant and the tray model from the MSE_100 folder under
        /// dataPath, each only while its cache field is null. Loaded nodes are centred, and 2D
        /// symbols are derived for the module and the tray. An exception is logged as fatal; nodes
        /// loaded before it stay cached, and the rest are tried again on the next call.
        /// </summary>
        internal static void TryLoadFlatModuleObjects()
        {
            string modulePath = Path.Combine(dataPath, "MSE_100");
            try
            {
                if (moduleView == null)
                {
                    moduleView = SceneManager.LoadSceneNode(Path.Combine(modulePath, Strings.filModule));
                    moduleView.HardCenterObject();
                    moduleV2DObjects = LoadModelObject(moduleView);
                }
                if (moduleViewBL == null)
                {
                    moduleViewBL = SceneManager.LoadSceneNode(Path.Combine(modulePath, Strings.filModuleBL));
                    moduleViewBL.HardCenterObject();
                }
                if (trayView == null)
                {
                    trayView = SceneManager.LoadSceneNode(Path.Combine(modulePath, Strings.filTray));
                    trayView.HardCenterObject();
                    trayV2DObjects = LoadModelObject(trayView);
                }
            }
            catch (Exception e)
            {
                Logging.Log(null, "Invalid setup - object data not found!", e, LoggingType.Fatal);
            }
        }

        /// <summary>
        /// Creates the flat area profile, a 0.08 by 0.04 rectangle, only when the profile model
        /// category finds a ProfileLoader for the name test.profile; then creates a gray back
        /// material with diffuse intensity 0.8. While the profile is still null and no such loader
        /// is found, the method returns before the material step, so neither object is created.
        /// </summary>
        internal static void TryInitializeFlatAreaMaterial()
        {
            try
            {
                if (flatAreaProfile == null)
                {
                    IFileTypeCategory profileCategory = IOManager.IOCategories[AECCategoryType.AECFileType_ProfileModel];
                    if (profileCategory == null || profileCategory.IORegister == null)
                    {
                        return;
                    }

                    if (!(profileCategory.IORegister.FindLoaderByExtension("test.profile") is ProfileLoader))
                    {
                        return;
                    }

                    flatAreaProfile = new Profile2(Poly2.CreateShapeRectangular(0.08, 0.04));
                }
                if (flexBackSurfaceMaterial == null)
                {
                    flexBackSurfaceMaterial = SceneManager.CreateBaseMaterial();
                    flexBackSurfaceMaterial.BaseColor = new Color4(Color.Gray);
                    flexBackSurfaceMaterial.DiffuseIntensity = 0.8;
                }
            }
            catch (Exception e)
            {
                Logging.Log(null, "Invalid setup - vital Rennofen profile data not found!", e, LoggingType.Fatal);
            }
        }
        /// <summary>
        /// Derives 2D symbol objects for a scene node. A symbol stored in the node is used; if the
        /// node has no non-visual chunks and is a group with exactly one child, that child is read
        /// instead. Without a symbol, a top-down outline of the mesh is built, moved so that the
        /// node's world position lies at the origin, and wrapped in one multi-line object. Returns
        /// null for an empty symbol or after a logged exception.
        /// </summary>
        internal static V2DObjectList LoadModelObject(ISceneNode mainNode)
        {
            try
            {
                ISceneNode tryNode = mainNode;

                if (tryNode.NonVisualChunks == null || tryNode.NonVisualChunks.Count < 1)
                {
                    IGroupNode aGroupNode = tryNode as IGroupNode;
                    if (aGroupNode != null && aGroupNode.ChildCount == 1)
                    {
                        tryNode = aGroupNode.GetChild(0);
                    }
                }
            
                PersistentSymbol symbol = SymbolLoader.ReadSymbolChunkFromSceneNode(tryNode);

                if (symbol == null)
                {
                    Vector3 worldPos = mainNode.GetWorldPosition();

                    V2DMeshObject copyMesh2D = new V2DMeshObject(mainNode, worldPos, Matrix4.identityMatrix, LineProperties.Default, V2DObjectBehaviorFlags.Movable | V2DObjectBehaviorFlags.Rotatable, Representation2D.TopDown);
                    copyMesh2D.Transform(Matrix4.Translation(-worldPos));

                    V2DMultiLines multiLines = new V2DMultiLines(copyMesh2D.MeshLines, copyMesh2D.LineProps, V2DObjectBehaviorFlags.Movable | V2DObjectBehaviorFlags.Rotatable | V2DObjectBehaviorFlags.Selectable);

                    V2DObjectList V2DObjects = new V2DObjectList(1);
                    V2DObjects.Add(multiLines);

                    symbol = new PersistentSymbol(V2DObjects);
                }

                V2DObjectList symObjs = symbol.V2DObjects;

                if (symObjs == null || symObjs.Count <= 0)
                {
                    return null;
                }
                // The stored transformation is applied only when it is set and differs from
                // identity.
                if (symbol.Transformation != null && symbol.Transformation != Matrix4.identityMatrix)
                {
                    symObjs.Transform(symbol.Transformation);
                }
                // Scales the symbol to the node's world extents, axis by axis: extents of 2 by 1
                // over a 4 by 4 box give factors 0.5 and 0.25, with z unchanged.
                if (symbol.ScaleToObject)
                {
                    V2DBoundingBox bb = symObjs.GetBoundingBox();
                    Vector3 nodeExtends = mainNode.GetWorldExtends();
                    if (nodeExtends != null)
                    {
                        double scaleX = nodeExtends.x / bb.Width;
                        double scaleY = nodeExtends.y / bb.Height;

                        symObjs.Transform(Matrix4.Scaling(scaleX, scaleY, 1));
                    }
                }
                return symObjs;

            }
            catch (Exception exc)
            {
                Logging.Log(null, exc);
            }

            return null;
        }

        /// <summary>
        /// Inserts new solar data into the document's internal foil with NoUndo, so the insertion
        /// is not recorded for undo. Returns null when there is no document or no internal foil.
        /// </summary>
        internal static BaseSolarData TryCreateBaseSolarData(Document document)
        {
            if (document?.FoilInternal == null)
            {
                return null;
            }

            BasePropertiesCollList propertiesList = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarData), 0);
            BaseSolarData solarData = new BaseSolarData(document, propertiesList);
            document.InsertInternally(solarData, Document.UndoMode.NoUndo);
            return solarData;
        }

        /// <summary>
        /// Returns the first BaseSolarData among the internal foil's direct objects, or null.
        /// Callers treat it as the single per-document instance.
        /// </summary>
        internal static BaseSolarData TryFindBaseSolarData(Document document)
        {
            BFoil foil = document?.FoilInternal;
            if (foil == null)
            {
                return null;
            }

            foreach (IBaseObject baseObject in foil.BaseObjectList)
            {
                if (baseObject is BaseSolarData)
                {
                    return baseObject as BaseSolarData;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes that first instance, also with NoUndo; does nothing when none exists.
        /// </summary>
        internal static void TryRemoveBaseSolarData(Document document)
        {
            if (document == null)
            {
                return;
            }

            BaseSolarData solarData = TryFindBaseSolarData(document);
            if (solarData != null)
            {
                document.Remove(solarData, Document.UndoMode.NoUndo);
            }
        }

        #endregion

        #endregion // Plant

        #region Plants

        /// <summary>
        /// Key of the widget menu entry. It is set in Initialize and used to read and write the
        /// entry's check mark.
        /// </summary>
        public static System.String SolarWidgetEntryKey;

        /// <summary>
        /// Scene nodes loaded by TryLoadFlatModuleObjects and cached for the rest of the session.
        /// </summary>
        internal static ISceneNode moduleView;
        internal static ISceneNode moduleViewBL;
        internal static ISceneNode trayView;

        /// <summary>
        /// 2D symbols derived from moduleView and trayView by LoadModelObject; null when no symbol
        /// could be derived.
        /// </summary>
        internal static V2DObjectList moduleV2DObjects;
        internal static V2DObjectList trayV2DObjects;

        /// <summary>
        /// Both filled on demand by TryInitializeFlatAreaMaterial.
        /// </summary>
        internal static Profile2 flatAreaProfile;
        internal static IMaterial flexBackSurfaceMaterial;

        internal static string dataPath;

        #region Mounting Systems
        /// <summary>
        /// Filters AssemblySystems for a roof. A system fits when roofPitch lies within MinPitch
        /// and MaxPitch (both inclusive), its attachment type equals the preset one, and its roof
        /// and cladding flag sets contain every bit of the preset values. Example: RoofTypes 5
        /// matches preset 4 because 5 &amp; 4 = 4, but not preset 2 because 5 &amp; 2 = 0. A preset
        /// value of 0 passes either flag test.
        /// </summary>
        internal static Brivelin.CyUtil.Collections.BaseList<BaseRoofMountingSystem> FindMountingSystems(double roofPitch, SystemPreSettings preSettings)
        {
            Brivelin.CyUtil.Collections.BaseList<BaseRoofMountingSystem> systems = new Brivelin.CyUtil.Collections.BaseList<BaseRoofMountingSystem>();
            foreach (BaseRoofMountingSystem system in AssemblySystems)
            {
                if (!(system.MinPitch > roofPitch) && !(system.MaxPitch < roofPitch) && system.AttachementType == preSettings.RoofAttachementType && (system.RoofTypes & preSettings.RoofType) == preSettings.RoofType && (system.CladdingTypes & preSettings.RoofCladdingType) == preSettings.RoofCladdingType)
                {
                    systems.Add(system);
                }
            }
            return systems;
        }

        /// <summary>
        /// Builds the mounting system list once, from the Mounting section of the solar
        /// configuration. Parts are read first (profiles, roof hooks, mid clamps, end clamps) into
        /// one lookup list. Each system then links the parts its sub-categories name, by matching
        /// an option's ItemName against the part's Identifier; names that match no part are
        /// skipped.
        /// </summary>
        internal static List<BaseRoofMountingSystem> AssemblySystems
        {
            get
            {
                if (mountingSystems == null)
                {
                    mountingSystems = new List<BaseRoofMountingSystem>();
                    
                    var partCategory = GlobalConfig.SolarConfig.Categories["Mounting"];
                    var systemCategory = partCategory.Categories["Systems"];

                    List<MountingSystemItem> mountingItems = new List<MountingSystemItem>();

                    #region Profiles

                    foreach (CyConfigCategory cfg in partCategory.Categories["Profiles"].Categories)
                    {
                        // Options read with a direct cast are required, and a missing one fails at
                        // .Value or at the cast. Only ConnectorsChangeStatics is read as optional
                        // here.
                        MountingProfileItem mountingItem = new MountingProfileItem((String)cfg.Options["ProductId"].Value);
                        mountingItem.Name = cfg.Options["Name"].Value.ToString();
                        mountingItem.ItemFile = (String)cfg.Options["ItemFile"].Value;
                        mountingItem.Offset = (Vector3)cfg.Options["Offset"].Value;
                        mountingItem.MaxWindload = (Double)cfg.Options["MaxWindLoad"].Value;
                        mountingItem.MaxSnowLoad = (Double)cfg.Options["MaxSnowLoad"].Value;
                        mountingItem.MaxSnowLoadNGP = (Double)cfg.Options["MaxSnowLoadNGP"].Value;
                        mountingItem.MaxSnowLoadNGPHW = (Double)cfg.Options["MaxSnowLoadNGPHW"].Value;
                        mountingItem.MaxWindLoadNGP = (Double)cfg.Options["MaxWindLoadNGP"].Value;
                        mountingItem.HasAnchors = (Boolean)cfg.Options["HasAnchor"].Value;
                        mountingItem.MountingDirection = (MountingDirection)cfg.Options["MountingDirection"].Value;

                        CyConfigOption staticsOption = cfg.Options["ConnectorsChangeStatics"];
                        if (staticsOption != null)
                            mountingItem.ConnectorsChangeStatics = (bool)staticsOption.Value;

                        mountingItems.Add(mountingItem); 
                    }
                    #endregion // Profiles

                    #region Anchors

                    foreach (CyConfigCategory cfg in partCategory.Categories["RoofHooks"].Categories)
                    {
                        MountingAnchorItem mountingItem = new MountingAnchorItem((String)cfg.Options["ProductId"].Value);
                        mountingItem.Name = cfg.Options["Name"].Value.ToString();
                        mountingItem.ItemFile = (String)cfg.Options["ItemFile"].Value;
                        mountingItem.Offset = (Vector3)cfg.Options["Offset"].Value;
                        mountingItem.SupportHeight = (Double)cfg.Options["SupportHeight"].Value;
                        Int32[] cladding = (Int32[])cfg.Options["Cladding"].Value;
                        // MaxDistance is optional and defaults to 0.
                        mountingItem.MaxDistance = cfg.Options["MaxDistance"] != null ? (Double)cfg.Options["MaxDistance"].Value : 0;
                        mountingItem.RoofCladdingTypes = 0;

                        // Cladding codes are summed into one flag value; for example, codes 1 and
                        // 4 give 5. A code listed twice is added twice.
                        foreach (Int32 clad in cladding)
                        {
                            mountingItem.RoofCladdingTypes += clad;
                        }
                        mountingItems.Add(mountingItem);
                    }

                    #endregion // Anchors

                    #region MidClamps

                    foreach (CyConfigCategory cfg in partCategory.Categories["MidClamps"].Categories)
                    {
                        MountingClampItem mountingItem = new MountingClampItem((String)cfg.Options["ProductId"].Value);
                        mountingItem.Name = cfg.Options["Name"].Value.ToString();
                        mountingItem.Offset = (Vector3)cfg.Options["Offset"].Value;
                        mountingItem.ItemFile = (String)cfg.Options["ItemFile"].Value;

                        mountingItems.Add(mountingItem);
                    }
                    #endregion // MidClamps

                    #region EndClamps

                    foreach (CyConfigCategory cfg in partCategory.Categories["EndClamps"].Categories)
                    {
                        MountingClampItem mountingItem = new MountingClampItem((String)cfg.Options["ProductId"].Value);
                        mountingItem.Name = cfg.Options["Name"].Value.ToString();
                        mountingItem.Offset = (Vector3)cfg.Options["Offset"].Value;
                        mountingItem.ItemFile = (String)cfg.Options["ItemFile"].Value;
                        // ModuleType is optional; end clamps without it get an empty string.
                        mountingItem.ModuleType = cfg.Options["ModuleType"] != null ? (String)cfg.Options["ModuleType"].Value : String.Empty;

                        mountingItems.Add(mountingItem);
                    }
                    #endregion // EndClamps

                    #region MountingSystems

                    for (var i = 0; i < systemCategory.Categories.Count; i++)
                    {
                        var aCategory = systemCategory.Categories[i];

                        var settings = aCategory.Categories["Settings"];

                        // Every system is created as a RoofMountingProfileSystem with its
                        // category's item name as id, and its Name falls back to that item name.
                        BaseRoofMountingSystem mounting = new RoofMountingProfileSystem(aCategory.ItemName); // profile type

                        mounting.Name = aCategory.GetValue<String>("Name", aCategory.ItemName);

                        // Only the first attachment code is used; an empty array leaves the
                        // default.
                        var attach = settings.Options["RoofAttachementType"];
                        if (attach != null)
                        {
                            var attachTypes = (Int32[])attach.Value;
                            if (attachTypes.Length > 0)
                                mounting.AttachementType = (AttachementType)attachTypes[0];
                        }

                        // Roof type and cladding codes are summed into flag sets, as for anchors.
                        // These two options and the two pitch limits are read without a null
                        // check, so they are required.
                        attach = settings.Options["RoofType"];
                        {
                            var attachTypes = (Int32[])attach.Value;
                            mounting.RoofTypes = (RoofType)attachTypes.Sum();
                        }

                        attach = settings.Options["Cladding"];
                        {
                            var attachTypes = (Int32[])attach.Value;
                            mounting.CladdingTypes = (RoofCladdingType)attachTypes.Sum();
                        }

                        attach = settings.Options["RoofPitchMin"];
                        mounting.MinPitch = (Int32)attach.Value;
                        attach = settings.Options["RoofPitchMax"];
                        mounting.MaxPitch = (Int32)attach.Value;

                        // Optional part lists. Where the lookup result is cast with as, a name
                        // that matches nothing or matches another kind of part is skipped.
                        var singleProfileCategory = aCategory.Categories["SingleProfiles"];
                        if (singleProfileCategory != null)
                        {
                            for (var m = 0; m < singleProfileCategory.Options.Count; m++)
                            {
                                var find = mountingItems.Find(delegate (MountingSystemItem item)
                                { return item.Identifier == singleProfileCategory.Options[m].ItemName; }) as MountingProfileItem;
                                if (find != null)
                                    mounting.SingleProfiles.Add(find);
                            }
                        }

                        var connCategory = aCategory.Categories["Connectors"];
                        if (connCategory != null)
                        {
                            for (var m = 0; m < connCategory.Options.Count; m++)
                            {
                                var conn = mountingItems.Find(delegate (MountingSystemItem item)
                                { return item.Identifier == connCategory.Options[m].ItemName; });
                                if (conn != null)
                                    mounting.Connectors.Add(conn);
                            }
                        }

                        // flatMounting is the same object as mounting, typed so that the profile,
                        // clamp and cross clamp lists can be reached.
                        var flatMounting = mounting as RoofMountingProfileSystem; // profile type

                        if (mounting is RoofMountingProfileSystem)
                        {
                            var profileFilesHori = aCategory.Categories["ProfileFilesH"];
                            if (profileFilesHori != null && flatMounting!=null)
                            {
                                for (var m = 0; m < profileFilesHori.Options.Count; m++)
                                {
                                    var find = mountingItems.Find(delegate (MountingSystemItem item)
                                    { return item.Identifier == profileFilesHori.Options[m].ItemName; }) as MountingProfileItem;
                                    if (find != null)
                                        flatMounting.HorizontalProfiles.Add(find);
                                }
                            }

                            var profileFilesVert = aCategory.Categories["ProfileFilesV"];
                            if (flatMounting!=null && profileFilesVert != null)
                            {
                                for (var m = 0; m < profileFilesVert.Options.Count; m++)
                                {
                                    var find = mountingItems.Find(delegate (MountingSystemItem item)
                                    { return item.Identifier == profileFilesVert.Options[m].ItemName; }) as MountingProfileItem;
                                    if (find != null)
                                        flatMounting.VerticalProfiles.Add(find);
                                }
                            }

                            var midClampCategory = aCategory.Categories["MidClamps"];
                            if (midClampCategory != null)
                            {
                                for (var m = 0; m < midClampCategory.Options.Count; m++)
                                {
                                    // Mid and end clamp lookups use a direct cast, so a name that
                                    // matches a part which is not a MountingClampItem throws an
                                    // InvalidCastException here.
                                    var clamp = (MountingClampItem)mountingItems.Find(delegate (MountingSystemItem item)
                                    { return item.Identifier == midClampCategory.Options[m].ItemName; });
                                    if (clamp != null && flatMounting!=null)
                                        flatMounting.MidClamps.Add(clamp);
                                }
                            }

                            var crossClampCategory = aCategory.Categories["CrossClamps"];
                            if (crossClampCategory != null)
                            {
                                for (var m = 0; m < crossClampCategory.Options.Count; m++)
                                {
                                    var clamp = mountingItems.Find(delegate (MountingSystemItem item)
                                    { return item.Identifier == crossClampCategory.Options[m].ItemName; });
                                    if (clamp != null && flatMounting!=null)
                                        flatMounting.RailClamps.Add(clamp);
                                }
                            }

                            var endClampCategory = aCategory.Categories["EndClamps"];
                            if (endClampCategory != null)
                            {
                                for (var m = 0; m < endClampCategory.Options.Count; m++)
                                {
                                    var clamp = (MountingClampItem)mountingItems.Find(delegate (MountingSystemItem item)
                                    { return item.Identifier == endClampCategory.Options[m].ItemName; });
                                    if (clamp != null && flatMounting !=null)
                                        flatMounting.Clamps.Add(clamp);
                                }
                            }
                        }

                        // Roof hooks may be any kind of part and are added to Anchors.
                        var roofHookCategory = aCategory.Categories["RoofHooks"];
                        if (roofHookCategory != null)
                        {
                            for (var m = 0; m < roofHookCategory.Options.Count; m++)
                            {
                                var hook = mountingItems.Find(delegate (MountingSystemItem item)
                                { return item.Identifier == roofHookCategory.Options[m].ItemName; });
                                if (hook != null)
                                    mounting.Anchors.Add(hook);
                            }
                        }

                        mountingSystems.Add(mounting);
                    }
                    #endregion // MountingSystems
                }
                return mountingSystems;
            }
        }

        #endregion

        #region Roof Tools

        /// <summary>
        /// Walks the foils of the document group and gives every plant found directly on a foil
        /// roof properties when its extended properties are not BaseRoofSolarPlantProperties. The
        /// registered default is used when one is found, else a new instance. OnDocumentCreated
        /// calls this for each new document.
        /// </summary>
        internal static void CheckSolarRoofsForNewProps(Document document)
        {
            foreach (var aBaseObject in document.DocumentGroup.BaseObjectList)
            {
                BFoil aFoil = aBaseObject as BFoil;
                if (aFoil != null)
                {
                    foreach (var baseChild in aFoil.BaseObjectList)
                    {
                        BaseSolarPlant aBaseSolar = baseChild as BaseSolarPlant;
                        if (aBaseSolar != null)
                        {
                            if (!(aBaseSolar.ExtendedProps is BaseRoofSolarPlantProperties))
                            {
                                BaseRoofSolarPlantProperties roofProps = Application.BaseProps.FindBaseProperties(
                                   typeof(BaseRoofSolarPlantProperties), 0, typeof(BaseRoofSolarPlantProperties)) as BaseRoofSolarPlantProperties ?? new BaseRoofSolarPlantProperties();
                                aBaseSolar.Properties.Add(roofProps);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Collects the plants among the roof shape's children first and updates them afterwards,
        /// so the enumeration of the children is finished before any plant changes. Each update
        /// runs between InitializeUpdate and FinalizeUpdate, and the finally block restores the
        /// update state even when the update throws. Plants without roof properties are skipped.
        /// </summary>
        internal static void UpdateRoofSolarPlants(Document document, BaseRoofShapeEx roofShape)
        {
            List<BaseSolarPlant> plants = new List<BaseSolarPlant>();
            foreach (IAECElement child in roofShape.Children)
            {
                BaseSolarPlant plant = child as BaseSolarPlant;
                if (plant != null)
                {
                    plants.Add(plant);
                }
            }

            foreach (BaseSolarPlant plant in plants)
            {
                bool updateState = plant.InitializeUpdate();
                try
                {
                    BaseRoofSolarPlantProperties roofProps = plant.ExtendedProps as BaseRoofSolarPlantProperties;
                    if (roofProps != null)
                    {
                        roofProps.UpdateProperties(plant.PanelProps, plant.PlantProps, true);
                        plant.UpdateSolarPlant(false, false, true, false);
                    }
                }
                finally
                {
                    plant.FinalizeUpdate(updateState);
                }
            }
        }
        
        #endregion // Tools

        #region Assembly

        #region Event Handler

        /// <summary>
        /// Works like OnInsertedObjects but also reacts to north arrow changes. The document is
        /// taken from sender; a sender that is not a Document passes null on to UpdateSolarWidget.
        /// </summary>
        private static void OnChangedObjects(object sender, ChangeObjectsEventArgs args)
        {
            bool bFound = false;

            foreach (IBaseObject objects in args.Objects)
            {
                if (objects is BaseSolarPanel || objects is BaseSolarPlant || objects is BaseRoof || objects is BNorthArrow || objects is BaseSolarArea)
                {
                    bFound = true;
                    break;
                }
            }

            if (bFound)
            {
                UpdateSolarWidget(sender as Document);
            }
        }


        /// <summary>
        /// Shows the widget when the entry reports checked, otherwise hides it; a call without a
        /// view is ignored.
        /// </summary>
        private void ShowSolarWidgetClick(IView view, String str)
        {
            if (view == null)
            {
                return;
            }

            if (Application.MDIParent.GetToolCheckedState(SolarWidgetEntryKey))
            {
                ShowSolarWidget(view.Document);
            }
            else
            {
                HideSolarWidget();
            }
        }
        #endregion

        #region Init of Ribbon- and Toolbar GUI

        /// <summary>
        /// Starts roof plant placement only for a graphic view with a document and the id
        /// Guids.SolarPlantTool. The tool is initialised with null before it is pushed.
        /// </summary>
        private static void NewSolarPlantClick(IView view, Guid hundi)
        {
            if (view == null || view.Document == null || !view.IsGraphicView)
            {
                return;
            }

            if (!hundi.Equals(new Guid(Guids.SolarPlantTool)))
            {
                return;
            }

            SolarPlantTool tool = new SolarPlantTool(view.Document, view.ActiveFoil);
            tool.Initialize(null);
            view.Document.ToolStack.Push(tool, true);
        }

        #region Plant Roof Holes

        /// <summary>
        /// Roof hole by rectangle: the hole tool goes below, and a chooser limited to
        /// BaseSolarPlant goes on top. Only the id ToolPlantHoleGuid is accepted.
        /// </summary>
        private static void PlantHoleHowRectangle(IView view, Guid hundi)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (hundi != ToolPlantHoleGuid)
            {
                return;
            }


            ToolPlantHoleRectangle plantHole = new ToolPlantHoleRectangle(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(plantHole, true);

            ToolChooseObject chooseToolInside = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty, true);
            chooseToolInside.DetectionArgs.IncludeTypes.Add(typeof(BaseSolarPlant));
            view.Document.ToolStack.Push(chooseToolInside, true);
        }
        /// <summary>
        /// Polygon variant of the roof hole handler, with the same id check and chooser.
        /// </summary>
        private static void PlantHoleHowPoly(IView view, Guid hundi)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (hundi != ToolPlantHoleGuid)
            {
                return;
            }
            ToolPlantHolePolygon plantHole = new ToolPlantHolePolygon(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(plantHole, true);

            ToolChooseObject chooseToolInside = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty, true);
            chooseToolInside.DetectionArgs.IncludeTypes.Add(typeof(BaseSolarPlant));
            view.Document.ToolStack.Push(chooseToolInside, true);
        }

        /// <summary>
        /// Removing a roof hole needs no chooser, so only the removal tool is pushed.
        /// </summary>
        private static void PlantHoleHowRemove(IView view, Guid hundi)
        {
            if (!(view?.Document != null))
            {
                return;
            }

            if (!view.IsGraphicView)
            {
                return;
            }

            if (hundi != ToolPlantHoleGuid)
            {
                return;
            }

            ToolRemovePlantHole removeHole = new ToolRemovePlantHole(view.Document, view.ActiveFoil);
            view.Document.ToolStack.Push(removeHole, true);

        }
        #endregion // Plant Roof Holes
        #endregion // UI

        #region Solar Performance Widget

        /// <summary>
        /// Recomputes the yearly energy shown in the widget. It does nothing while the widget is
        /// hidden, so no solar data is created then. Otherwise it finds or creates the document's
        /// solar data, rebuilds and computes it, and copies EnergyPerYear. A null document, or one
        /// without an internal foil, yields no data and leaves the value unchanged.
        /// </summary>
        public static void UpdateSolarWidget(Document document)
        {
            if (solarWidget == null)
            {
                return;
            }

            BaseSolarData aData = TryFindBaseSolarData(document) ?? TryCreateBaseSolarData(document);
            if (aData == null)
            {
                return;
            }

            aData.Rebuild();
            aData.Compute(false);
            solarWidget.Value = aData.Props.EnergyPerYear;
        }

        /// <summary>
        /// Creates the widget on first use, owned by the main form, and shows it only when it is
        /// hidden, computing its value right after showing. A call while it is visible does not
        /// recompute.
        /// </summary>
        public static void ShowSolarWidget(Document document)
        {

            if (solarWidget == null)
            {
                solarWidget = new SolarWidget();
                solarWidget.Owner = Application.MDIForm;
            }

            if (!solarWidget.Visible)
            {
                solarWidget.Show(Application.MDIWindow);
                UpdateSolarWidget(document);
            }
        }
        /// <summary>
        /// Closes and drops the widget, so the next show builds a new one.
        /// </summary>
        public static void HideSolarWidget()
        {
            if (solarWidget != null)
            {
                solarWidget.Close();
                solarWidget = null;
            }
        }

        /// <summary>
        /// Because of the null-conditional call, window moves are ignored while no widget exists.
        /// </summary>
        private static void RelocateSolarWidget()
        {
            solarWidget?.Relocate();
        }

        private static void SolarWidgetMove(object sender, EventArgs e)
        {
            RelocateSolarWidget();
        }

        private static void SolarWidgetResizeEnd(object sender, EventArgs e)
        {
            RelocateSolarWidget();
        }
        #endregion

        #region App- & Doc-Management

        /// <summary>
        /// A new document shows the widget when the entry is checked, and then gets roof properties
        /// for any plant that lacks them.
        /// </summary>
        private static void OnDocumentCreated(DocumentEventArgs docArg)
        {
            if (Application.MDIParent.GetToolCheckedState(SolarWidgetEntryKey))
            {
                ShowSolarWidget(docArg.Document);
            }

            CheckSolarRoofsForNewProps(docArg.Document);
        }

        private static void OnDocumentLoaded(DocumentEventArgs docArg)
        {
            if (Application.MDIParent.GetToolCheckedState(SolarWidgetEntryKey))
            {
                ShowSolarWidget(docArg.Document);
            }
        }

        /// <summary>
        /// Acts only once the last document has closed: it saves the entry's check mark under
        /// ShowWidgetKey, persists it, and hides the widget.
        /// </summary>
        private static void OnDocumentClosed(DocumentEventArgs args)
        {
            if (Application.DocList.Count == 0)
            {
                if (configCategory != null)
                {
                    configCategory.SetValue(ShowWidgetKey, Application.MDIParent.GetToolCheckedState(SolarWidgetEntryKey));
                    configCategory.Configuration.PersistChanges();
                }
                HideSolarWidget();
            }
        }

        private static void OnActiveDocumentChanged(DocumentEventArgs docArg)
        {
            UpdateSolarWidget(docArg.Document);
        }

        /// <summary>
        /// Mirrors OnInsertedObjects for removals: one widget refresh when any removed object is a
        /// panel, plant, roof or solar area.
        /// </summary>
        private static void OnRemovedObjects(Document sender, RemoveObjectsEventArgs args)
        {
            bool bFound = false;

            foreach (IBaseObject aObject in args.Objects)
            {
                if (aObject is BaseSolarPanel || aObject is BaseSolarPlant || aObject is BaseRoof || aObject is BaseSolarArea)
                {
                    bFound = true;
                    break;
                }
            }

            if (bFound)
            {
                UpdateSolarWidget(sender);
            }
        }

        #endregion
        #endregion
        #endregion

        #region Partslist & Cost calculator

        #region Static

        /// <summary>
        /// Created in Initialize; UpdatePartsList reads it, so it is null before Initialize has
        /// run.
        /// </summary>
        internal static PartsListHandlingControl partsListHandlingControl;
        #endregion

        #region Events

        /// <summary>
        /// Creates and shows the PartsListExportDlg dialog.
        /// </summary>
        /// <param name="sender">The PartsListHandling object.</param>
        private void ShowSolarPlantsPartsListExport(object sender, EventArgs e)
        {
            // Only a PartsListHandler sender is handled. The report writer gets the handler, the
            // dialog and the active document's solar data, which is created if missing, and prints
            // only when the dialog returns OK.
            PartsListHandler aPartsListHandling = sender as PartsListHandler;
            if (aPartsListHandling == null)
            {
                return;
            }


            Export.PartsListData aPartsListExportDlg = new Export.PartsListData();

            BaseSolarData data = TryFindBaseSolarData(Application.ActiveDocument) ?? TryCreateBaseSolarData(Application.ActiveDocument);
            Export.PartsListReportWriter printPartsList = new Export.PartsListReportWriter(aPartsListHandling, aPartsListExportDlg, data);

            if (aPartsListExportDlg.ShowDialog((IWin32Window)Application.MDIParent) == DialogResult.OK)
            {
                printPartsList.Write(ExportMode.Print);
            }
        }

        private void PartListTab_GotFocus(object sender, EventArgs e)
        {
            keepToolboxWidth = false;
        }

        #endregion

        #region Functions

        /// <summary>Takes the object out of the views and puts it in again, redrawn.</summary>
        internal static void ForceObjectRedraw(BaseObject baseObject)
        {
            baseObject.Document.ViewManRemove(baseObject, false);
            baseObject.Document.ViewManInsert(baseObject, true);
        }

        internal static void UpdatePartsList(BaseSolarPlant plant)

        {
            // Rebuilds the shared toolbox control's parts list for this plant.
            partsListHandlingControl.PartsListHandler.RebuildPartsList(plant, true);
        }

        /// <summary>
        /// Returns the selected identifier, or an empty string when nothing is selected. Both
        /// values are cast through object, so T must match their runtime type, or the cast throws.
        /// </summary>
        internal static T TryGetSelectedComboStringObjectValue<T>(UniqueStringObjectComboBox comboBox)
        {
            if (comboBox.SelectedObject != null)
            {
                return (T)(Object)comboBox.SelectedIdentifier;
            }
            else
            {
                return (T)(Object)String.Empty;
            }
        }

        /// <summary>
        /// Refills the combo box and keeps the previous selection: the identifier is read before
        /// Clear and restored after refilling, and the first item is chosen when that identifier no
        /// longer exists or nothing was selected. A null or empty list leaves the box empty. Items
        /// must implement IUniqueObject&lt;string&gt; for the fallback cast.
        /// </summary>
        internal static void FillStringObjComboBox<T>(UniqueStringObjectComboBox comboBox, IList<T> list)
        {
            string identifierString = TryGetSelectedComboStringObjectValue<string>(comboBox);
            comboBox.Items.Clear();

            if (list == null || list.Count == 0)
            {
                return;
            }

            foreach (T obj in list)
            {
                comboBox.Items.Add(obj);
            }

            if (identifierString != String.Empty)
            {
                comboBox.SelectedIdentifier = identifierString;

                if (comboBox.SelectedObject == null)
                {
                    comboBox.SelectedObject = (IUniqueObject<string>)list[0];
                }
            }
            else
            {
                comboBox.SelectedObject = (IUniqueObject<string>)list[0];
            }
        }

        /// <summary>
        /// Same refill, but it selects validString instead of the previous selection and falls back
        /// to the first item.
        /// </summary>
        internal static void FillStringObjComboBox<T>(UniqueStringObjectComboBox comboBox, IList<T> list, String validString)
        {
            comboBox.Items.Clear();

            if (list == null || list.Count == 0)
            {
                return;
            }

            foreach (T obj in list)
            {
                comboBox.Items.Add(obj);
            }

            if (!String.IsNullOrEmpty(validString))
            {
                comboBox.SelectedIdentifier = validString;

                if (comboBox.SelectedObject == null)
                {
                    comboBox.SelectedObject = (IUniqueObject<string>)list[0];
                }
            }
            else
            {
                comboBox.SelectedObject = (IUniqueObject<string>)list[0];
            }
        }

        /// <summary>
        /// Clamp variant. validString is applied only when writeInline is true; otherwise the
        /// previous selection is restored. If nothing ends up selected, the first item is chosen.
        /// </summary>
        internal static void FillStringObjComboBox(UniqueStringObjectComboBox comboBox, List<MountingClampItem> list, String validString, Boolean writeInline, Boolean forceIndex)
        {
            string idString = TryGetSelectedComboStringObjectValue<string>(comboBox);
            comboBox.Items.Clear();

            if (list == null || list.Count == 0)
            {
                return;
            }

            foreach (MountingClampItem item in list)
            {
                comboBox.Items.Add(item);
            }

            if (!String.IsNullOrEmpty(validString) && writeInline == true)
            {
                comboBox.SelectedIdentifier = validString;

                if (comboBox.SelectedObject == null)
                {
                    comboBox.SelectedObject = (IUniqueObject<string>)list[0];
                }
            }
            else
            {
                comboBox.SelectedIdentifier = idString;
            }

            if (comboBox.SelectedItem == null && comboBox.Items.Count > 0)
            {
                comboBox.SelectedObject = (IUniqueObject<string>)comboBox.Items[0];
            }
        }

        /// <summary>
        /// Case-insensitive match on the file-name part of each panel's ObjectFile; for example, a
        /// file at models/Panel.OBJ matches panel.obj. Returns the first match, or null if none
        /// matches.
        /// </summary>
        internal static ModuleArticle FindModuleArticleFileName(String moduleFileName)
        {
            return PartsListHandler.Panels.Find(delegate (ModuleArticle art)
            { return Path.GetFileName(art.ObjectFile.ToLower()) == moduleFileName.ToLower(); });
        }

        /// <summary>
        /// Case-insensitive match on the article name; returns the first match, or null if none
        /// matches.
        /// </summary>
        internal static ModuleArticle FindModuleArticleName(String moduleName)
        {
            return PartsListHandler.Panels.Find(delegate (ModuleArticle art)
            { return art.ArticleName.ToLower() == moduleName.ToLower(); });
        }

        #endregion

        #endregion

        #region ILicenseComponent Members

        public string ApplicationID
        {
            get { return ApplicationIdentifier; }
        }

        public bool IsLicensed
        {
            get { return true; }
        }

        public int TrialDaysLeft
        {
            // The trial state comes from LicenseHelper, keyed by LicenseGuid.
            get { return LicenseHelper.TrialDaysLeft(LicenseGuid); }
        }

        public bool TrialExpired
        {
            get { return LicenseHelper.HasExpired(LicenseGuid); }
        }

        /// <summary>
        /// Returns 1 when the license file was added for ApplicationIdentifier, and 0 otherwise.
        /// </summary>
        public int ReadLicenseFile(string path)
        {
            if (!LicenseHelper.AddLicense(path, ApplicationIdentifier))
            {
                return 0;
            }

            return 1;
        }

        #endregion
    }
}
