/*
 * Registers a terrain-design category with the host application: a tree of ribbon tools for
 * terrain forms, terrain elements, contour lines and volume, plus properties objects and dialog
 * pages for those elements. The constructor reads the plug-in's name, version, description and
 * author, and fills a shared ImageList; the index returned by each add is stored in a static field
 * and later reused as a tool icon. Initialize must then be called with the host. It builds the
 * category → group → element → how-tool tree, registers properties objects, hands the tree to the
 * host and subscribes to BaseProperties.AddingDialogPages. Clicking a how-tool pushes a newly
 * built drawing tool onto the active document's tool stack. When the system asks for dialog pages,
 * the handler picks the page that matches the type of the properties object.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyGUI.Resources;
using Brivelin.CyGUI.Base;

using Brivelin.CyCore;
using static Brivelin.CyCore.Application;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Data;
using Brivelin.CyCore.Transactions;
using Brivelin.CyCore.Layers;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Text;

using Brivelin.CyAEC.Data;
using Brivelin.CyAEC.Elements.Terrain;

using Brivelin.CyVisu.Visuals.Base;
using Brivelin.CyVisu.Visuals.Io;

using PlugIn = Brivelin.CyCore.PlugIn;


namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// IPlugIn Implementation
    /// </summary>
    public class Terrain : Brivelin.CyPlugIn.IPlugIn
    {
        #region Data

        /// <summary>
        /// Image indices into m_ImageList. The constructor sets them from the return values of
        /// Images.Add, and Initialize reads them as ToolImageIndex or CategoryImageIndex. They are
        /// static, so all instances share them and each construction overwrites them.
        /// </summary>
        private static int IconBed16, IconPath, IconTerrace;
        private static int IconTerrainName16, IconCategory;
        private static int IconWater, IconPlateau, IconBank, IconSlope, IconHill, IconHollow, IconDrain;
        private static int IconRect, IconPolygon, IconLine;
        private static int IconEditContour , IconGeoPoint, IconSpline, IconEstate,IconEstateHow1;


        /// <summary>
        /// Index of the digger bitmap, used only as the icon of the top-level volume tool.
        /// </summary>
        private static int IconExcavation;

        /// <summary>
        /// The icon indices above are only meaningful against this list. Initialize hands it to the
        /// host through CategoryAndToolsImageList, so the host resolves every tool icon from it.
        /// </summary>
        private static ImageList m_ImageList;

        /// <summary>
        /// Configuration category that the host returns for this plug-in. The explicit cast in
        /// Initialize throws InvalidCastException if the host returns any other type.
        /// </summary>
        private static CyUtil.Configuration.CyConfigCategory m_ConfigCategory;

        /// <summary>
        /// Metadata read once in the constructor and returned unchanged by the read-only properties
        /// further down.
        /// </summary>
        private string m_Author, m_Description, m_Name, m_Version;

        /// <summary>
        /// Root of the category tree built in Initialize; null until then.
        /// </summary>
        private PlugIn.CategoryToolsData m_CategoryAndTools;

        /// <summary>
        /// Host passed to Initialize; every registration call in that method goes through it.
        /// </summary>
        private CyPlugIn.IPlugInHost p_PlugInHost;

        #endregion

        #region Constructor

        /// <summary>
        /// Loads the metadata and builds the icon list without touching the host, so it can run
        /// before Initialize has supplied one.
        /// </summary>
        public Terrain()
        {
            m_Name = ResourceHelper.GetString("strTerrainName");
            m_Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            m_Description = ResourceHelper.GetString("strTerrainDescription");
            m_Author = ResourceHelper.GetString("strTerrainAuthor");

            // Both stay null until Initialize runs, because nothing in the constructor needs the
            // host or the tree.
            p_PlugInHost = null;
            m_CategoryAndTools = null;

            // A new list is assigned to the static field on every construction, replacing the list
            // and indices that any earlier instance set.
            m_ImageList = new ImageList();
            // Every Add below passes this colour, so the magenta pixels of each bitmap become
            // transparent in the stored image.
            m_ImageList.TransparentColor = System.Drawing.Color.Magenta;
            // Images.Add returns the position of the new image, and with the list empty those
            // positions start at 0 and follow the order of the calls. For example,
            // IconTerrainName16 gets 0, IconCategory 1, IconPath 2 and IconBed16 3, up to
            // IconExcavation at 20. Moving or inserting a line shifts every later index.
            m_ImageList.Images.Clear();

            // The same bitmap is added twice, so IconTerrainName16 (0) and IconCategory (1) are
            // distinct indices for identical images. Only IconTerrainName16 is used as the
            // category icon in Initialize.
            IconTerrainName16 = m_ImageList.Images.Add( ResourceHelper.LoadBitmap("imgTerrainName16"), m_ImageList.TransparentColor);
            IconCategory = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgTerrainName16"), m_ImageList.TransparentColor);

            // ImageSize is left at its default of 16×16, so each bitmap is stored at that size
            // whatever its own dimensions.
            IconPath = m_ImageList.Images.Add( ResourceHelper.LoadBitmap("imgPath"), m_ImageList.TransparentColor);
            IconBed16 = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgBed"), m_ImageList.TransparentColor);
            IconTerrace = m_ImageList.Images.Add( ResourceHelper.LoadBitmap("imgTerrace"), m_ImageList.TransparentColor);
            IconWater = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgWater"), m_ImageList.TransparentColor);

            // Terrain-form icons. Hill (index 9) serves both the Forms group entry and the hill
            // element.
            IconPlateau = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgPlateau"), m_ImageList.TransparentColor);
            IconBank = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgBank"), m_ImageList.TransparentColor);
            IconSlope = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgSlope"), m_ImageList.TransparentColor);
            IconHill = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgHill"), m_ImageList.TransparentColor);
            IconHollow = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgHollow"), m_ImageList.TransparentColor);
            IconDrain = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgDrain"), m_ImageList.TransparentColor);

            // Shape icons shared by how-tools: Rect by the hill, hollow, plateau and slope tools,
            // Polygon by the bed, terrace and water tools, and Line (added further down) by the
            // bank, drain, path and river tools.
            IconRect = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgRect"), m_ImageList.TransparentColor);
            IconPolygon = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgPolygon"), m_ImageList.TransparentColor);
            IconEditContour = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgEditContour"), m_ImageList.TransparentColor);
            IconGeoPoint = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgGeoPoint"), m_ImageList.TransparentColor);
            // Spline is shared by the path spline, river spline and contour height-line tools.
            IconSpline = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgSpline"), m_ImageList.TransparentColor);
            IconEstate =m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgEstate"), m_ImageList.TransparentColor);
            // Estate is the element icon; EstateHow1 is the icon of its polygon how-tool.
            IconEstateHow1 = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgEstateHow1"), m_ImageList.TransparentColor);

            IconLine = m_ImageList.Images.Add( ResourceHelper.LoadBitmap("imgLineSegment"), m_ImageList.TransparentColor);

            IconExcavation = m_ImageList.Images.Add(ResourceHelper.LoadBitmap("imgDigger16"), m_ImageList.TransparentColor);
        }

        #endregion

        /// <summary>
        /// Builds and registers the whole terrain category. The tree has four levels: the category;
        /// the top-level entries (Forms group, Elements group, contour editing, volume); element
        /// tools attached to a base object type; and "how" tools whose click handlers start
        /// drawing. A null host fails with NullReferenceException at the first
        /// RegisterBasePropertiesObject call. Each call adds another AddingDialogPages
        /// subscription, so calling this twice would add every page twice.
        /// </summary>
        public void Initialize(CyPlugIn.IPlugInHost plugInHost)
        {
            p_PlugInHost = plugInHost;

            #region Category, Tool & Ribbon Tab, Ribbon Group

            // The category takes its GUID from resource key "TerrainDesigner". Every tool below
            // likewise takes its GUID from a resource key and its display name from a string
            // resource.
            m_CategoryAndTools = new CategoryToolsData(ResourceHelper.GetGuid("TerrainDesigner"));
            m_CategoryAndTools.CategoryPlugIn = this;
            // The category and all tool icon indices refer to this shared list.
            m_CategoryAndTools.CategoryAndToolsImageList = m_ImageList;
            // The category icon is index 0 (IconTerrainName16), not IconCategory.
            m_CategoryAndTools.CategoryImageIndex = IconTerrainName16;
            m_CategoryAndTools.CategoryName = Brivelin.PlugIns.Terrain.Resources.Strings.TerrainDesigner;
            // The tooltip is the category name itself, read from the typed Strings resource class
            // rather than through ResourceHelper.
            m_CategoryAndTools.CategoryToolTipText = m_CategoryAndTools.CategoryName;
            // Created before any Add; each SubOrHowTools list below is likewise created before
            // children are added to it.
            m_CategoryAndTools.CategoryTools = new ToolsDataList();

            #region Terrain; Form..

            // Forms group: a Normal tool placed in the TerrainForm ribbon group. Its children are
            // the hill, hollow, plateau, bank, drain and slope element tools, added in that order.
            PlugIn.ToolsData cTool1 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainForm"));
            cTool1.ToolName = ResourceHelper.GetString("TerrainForm");
            cTool1.ToolType = PlugIn.ToolsData.TypeOfTool.Normal;
            // The group reuses the hill icon (index 9), the same icon as its first child.
            cTool1.ToolImageIndex = IconHill;
            cTool1.SubOrHowTools = new ToolsDataList();
            cTool1.RibbonGroup = TerrainRibbonGroups.TerrainForm;

            m_CategoryAndTools.CategoryTools.Add(cTool1);

            #region the Hill..

            // Pattern repeated for every form and element: Element type, tooltip equal to the
            // name, an empty child list, and AttachToBaseObjectType linking the entry to a terrain
            // type (here TerrainFormHill) with 0.
            PlugIn.ToolsData cTool2 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormHill"));
            cTool2.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool2.ToolName = ResourceHelper.GetString("TerrainFormHill");
            cTool2.ToolTipText = cTool2.ToolName;
            cTool2.ToolImageIndex = IconHill;
            cTool2.SubOrHowTools = new ToolsDataList();
            cTool2.AttachToBaseObjectType(typeof(TerrainFormHill), 0);
            cTool1.SubOrHowTools.Add(cTool2);

            // Registers a properties object for the hill. The dialog-page handler below recognises
            // TerrainFormHillProperties senders and builds the matching page.
            p_PlugInHost.RegisterBasePropertiesObject(new TerrainFormHillProperties());


            // How-tool whose click handler builds the rectangle drawing tool. The name key
            // "TerrainFormToolRect" is shared by the hill, hollow and plateau rectangle tools,
            // while each keeps its own GUID key.
            PlugIn.ToolsData cTool3 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormHillToolRect"));
            cTool3.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool3.ToolName = ResourceHelper.GetString("TerrainFormToolRect");
            cTool3.ToolTipText = cTool3.ToolName;
            cTool3.ToolImageIndex = IconRect;
            cTool3.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormHillPlugin_Rect_ClickEventHandler);
            cTool2.SubOrHowTools.Add(cTool3);

            #endregion

            #region the Hollow

            // Reassigning cTool2 leaves the hill entry in place, since the Forms list already
            // holds it. The same variable reuse repeats for each form, and with cTool5 and cTool6
            // for each element.
            cTool2 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormHollow"));
            cTool2.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool2.ToolName = ResourceHelper.GetString("TerrainFormHollow");
            cTool2.ToolTipText = cTool2.ToolName;
            cTool2.ToolImageIndex = IconHollow;
            cTool2.SubOrHowTools = new ToolsDataList();
            cTool2.AttachToBaseObjectType(typeof(TerrainFormHollow), 0);
            cTool1.SubOrHowTools.Add(cTool2);

            // Hollow properties object, matched later by the TerrainFormHollowProperties branch of
            // the dialog-page handler.
            p_PlugInHost.RegisterBasePropertiesObject(new TerrainFormHollowProperties());


            cTool3 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormHollowToolRect"));
            cTool3.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool3.ToolName = ResourceHelper.GetString("TerrainFormToolRect");
            cTool3.ToolTipText = cTool3.ToolName;
            cTool3.ToolImageIndex = IconRect;
            cTool3.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormHollowPlugin_Rect_ClickEventHandler);
            cTool2.SubOrHowTools.Add(cTool3);

            #endregion

            #region the Plateau

            cTool2 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormPlateau"));
            cTool2.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool2.ToolName = ResourceHelper.GetString("TerrainFormPlateau");
            cTool2.ToolTipText = cTool2.ToolName;
            cTool2.ToolImageIndex = IconPlateau;
            cTool2.SubOrHowTools = new ToolsDataList();
            cTool2.AttachToBaseObjectType( typeof(TerrainFormPlateau), 0);
            cTool1.SubOrHowTools.Add(cTool2);

            // Plateau properties object, matched later by its own dialog-page branch.
            p_PlugInHost.RegisterBasePropertiesObject(new TerrainFormPlateauProperties());


            cTool3 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormPlateauToolRect"));
            cTool3.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool3.ToolName = ResourceHelper.GetString("TerrainFormToolRect");
            cTool3.ToolTipText = cTool3.ToolName;
            cTool3.ToolImageIndex = IconRect;
            cTool3.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormPlateauPlugin_Rect_ClickEventHandler);
            cTool2.SubOrHowTools.Add(cTool3);

            #endregion

            #region the Bank

            cTool2 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormBank"));
            cTool2.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool2.ToolName = ResourceHelper.GetString("TerrainFormBank");
            cTool2.ToolTipText = cTool2.ToolName;
            cTool2.ToolImageIndex = IconBank;
            cTool2.SubOrHowTools = new ToolsDataList();
            cTool2.AttachToBaseObjectType(typeof(TerrainFormBank), 0);
            cTool1.SubOrHowTools.Add(cTool2);

            p_PlugInHost.RegisterBasePropertiesObject(new TerrainFormBankProperties());


            // Bank and drain use a line how-tool with the line icon and the shared name key
            // "TerrainFormToolLine" instead of a rectangle.
            cTool3 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormBankToolLine"));
            cTool3.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool3.ToolName = ResourceHelper.GetString("TerrainFormToolLine");
            cTool3.ToolTipText = cTool3.ToolName;
            cTool3.ToolImageIndex = IconLine;
            cTool3.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormBankPlugin_Line_ClickEventHandler);
            cTool2.SubOrHowTools.Add(cTool3);

            #endregion

            #region the Drain

            cTool2 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormDrain"));
            cTool2.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool2.ToolName = ResourceHelper.GetString("TerrainFormDrain");
            cTool2.ToolTipText = cTool2.ToolName;
            cTool2.ToolImageIndex = IconDrain;
            cTool2.SubOrHowTools = new ToolsDataList();
            cTool2.AttachToBaseObjectType(typeof(TerrainFormDrain), 0);
            cTool1.SubOrHowTools.Add(cTool2);

            p_PlugInHost.RegisterBasePropertiesObject(new TerrainFormDrainProperties());


            cTool3 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormDrainToolLine"));
            cTool3.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool3.ToolName = ResourceHelper.GetString("TerrainFormToolLine");
            cTool3.ToolTipText = cTool3.ToolName;
            cTool3.ToolImageIndex = IconLine;
            cTool3.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormDrainPlugin_Line_ClickEventHandler);
            cTool2.SubOrHowTools.Add(cTool3);

            #endregion

            #region the Slope

            cTool2 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormSlope"));
            cTool2.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool2.ToolName = ResourceHelper.GetString("TerrainFormSlope");
            cTool2.ToolTipText = cTool2.ToolName;
            cTool2.ToolImageIndex = IconSlope;
            cTool2.SubOrHowTools = new ToolsDataList();
            cTool2.AttachToBaseObjectType(typeof(TerrainFormSlope), 0);
            cTool1.SubOrHowTools.Add(cTool2);

            p_PlugInHost.RegisterBasePropertiesObject(new TerrainFormSlopeProperties());


            // Unlike the other rectangle tools, the slope rectangle tool takes its name from its
            // own key, "TerrainFormSlopeToolRect".
            cTool3 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainFormSlopeToolRect"));
            cTool3.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool3.ToolName = ResourceHelper.GetString("TerrainFormSlopeToolRect");
            cTool3.ToolTipText = cTool3.ToolName;
            cTool3.ToolImageIndex = IconRect;
            cTool3.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormSlopePlugin_Rect_ClickEventHandler);
            cTool2.SubOrHowTools.Add(cTool3);

            #endregion


            #endregion


            #region Terrain; Elements..

            // Elements group: a Normal tool in the TerrainElements ribbon group with the bed icon
            // (index 3). Its children are the bed, path, terrace, water and estate element tools.
            PlugIn.ToolsData cTool4 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElements"));
            cTool4.ToolName = ResourceHelper.GetString("TerrainElements");
            cTool4.ToolType = PlugIn.ToolsData.TypeOfTool.Normal;
            cTool4.ToolImageIndex = IconBed16;
            cTool4.ToolTipText = cTool4.ToolName;
            cTool4.SubOrHowTools = new ToolsDataList();
            cTool4.RibbonGroup = TerrainRibbonGroups.TerrainElements;
            m_CategoryAndTools.CategoryTools.Add(cTool4);

            #region the Bed..

            PlugIn.ToolsData cTool5 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementBed"));
            cTool5.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool5.ToolName = ResourceHelper.GetString("TerrainElementBed");
            cTool5.ToolTipText = cTool5.ToolName;
            cTool5.ToolImageIndex = IconBed16;
            cTool5.SubOrHowTools = new ToolsDataList();
            cTool5.AttachToBaseObjectType(typeof(TerrainElementBed), 0);
            cTool4.SubOrHowTools.Add(cTool5);

            p_PlugInHost.RegisterBasePropertiesObject(new TerrainElementBedProperties());


            // The bed is drawn as a polygon.
            PlugIn.ToolsData cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementBedToolPolygon"));
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("TerrainElementBedToolPolygon");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconPolygon;
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementBedPlugin_Polygon_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);

            #endregion

            #region the Path

            cTool5 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementPath"));
            cTool5.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool5.ToolName = ResourceHelper.GetString("TerrainElementPath");
            cTool5.ToolTipText = cTool5.ToolName;
            cTool5.ToolImageIndex = IconPath;
            cTool5.SubOrHowTools = new ToolsDataList();
            cTool5.AttachToBaseObjectType(typeof(TerrainElementPath), 0);
            cTool4.SubOrHowTools.Add(cTool5);

            p_PlugInHost.RegisterBasePropertiesObject(new TerrainElementPathProperties());


            // Path has two how-tools: this polygon-line one with the line icon, and the spline one
            // below it.
            cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementPathToolPolygon"));
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("TerrainElementPathToolPolygon");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconLine;
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementPathPlugin_PolygonLine_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);

            cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementPathToolSpline"));
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("TerrainElementPathToolSpline");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconSpline;
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementPathPlugin_Spline_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);

            #endregion

            #region the Terrace

            cTool5 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementTerrace"));
            cTool5.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool5.ToolName = ResourceHelper.GetString("TerrainElementTerrace");
            cTool5.ToolTipText = cTool5.ToolName;
            cTool5.ToolImageIndex = IconTerrace;
            cTool5.SubOrHowTools = new ToolsDataList();
            cTool5.AttachToBaseObjectType(typeof(TerrainElementTerrace), 0);
            cTool4.SubOrHowTools.Add(cTool5);

            p_PlugInHost.RegisterBasePropertiesObject(new TerrainElementTerraceProperties());


            // The terrace is drawn as a polygon.
            cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementTerraceToolPolygon"));
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("TerrainElementTerraceToolPolygon");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconPolygon;
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementTerracePlugin_Polygon_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);

            #endregion

            #region the Water

            cTool5 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementWater"));
            cTool5.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool5.ToolName = ResourceHelper.GetString("TerrainElementWater");
            cTool5.ToolTipText = cTool5.ToolName;
            cTool5.ToolImageIndex = IconWater;
            cTool5.SubOrHowTools = new ToolsDataList();
            cTool5.AttachToBaseObjectType(typeof(TerrainElementWater), 0);
            cTool4.SubOrHowTools.Add(cTool5);

            // The water properties object is the only element properties object here that takes a
            // constructor argument, and it is passed true.
            p_PlugInHost.RegisterBasePropertiesObject(new TerrainElementWaterProperties(true));


            cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementWaterToolPolygon"));
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("TerrainElementWaterToolPolygon");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconPolygon;
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementWaterPlugin_Polygon_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);

            #endregion

            #region the River

            // River

            cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementRiverToolPolygon"));
            // cTool5 still refers to the Water element tool. Both river how-tools, this polygon
            // one and the spline one below, therefore join Water's child list next to the water
            // polygon tool. The dialog-page handler also serves rivers through
            // TerrainElementWaterProperties, selecting the page by its Style.
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("TerrainElementRiverToolPolygon");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconLine;
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementRiverPlugin_Polygon_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);


            // This entry's click handler is TerrainElementSplinePlugin_Spline_ClickEventHandler,
            // which builds a TerrainElementRiverToolSpline.
            cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainElementRiverToolSpline"));
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("TerrainElementRiverToolSpline");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconSpline;
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementSplinePlugin_Spline_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);


            #endregion

            #region the Estate

            // Estate element attached to TerrainEstate, with a single polygon how-tool.
            cTool5 = new PlugIn.ToolsData(ResourceHelper.GetGuid("Estate"));
            cTool5.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool5.ToolName = ResourceHelper.GetString("Estate");
            cTool5.ToolTipText = cTool5.ToolName;
            cTool5.ToolImageIndex = IconEstate;
            cTool5.SubOrHowTools = new ToolsDataList();
            cTool5.AttachToBaseObjectType(typeof(TerrainEstate), 0);
            cTool4.SubOrHowTools.Add(cTool5);

            cTool6 = new PlugIn.ToolsData(ResourceHelper.GetGuid("EstateHow1"));
            cTool6.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool6.ToolName = ResourceHelper.GetString("EstateHow1");
            cTool6.ToolTipText = cTool6.ToolName;
            cTool6.ToolImageIndex = IconEstateHow1;
            // The handler titles its tool from resource key "TerrainElementsHow4", while this
            // entry's name comes from "EstateHow1".
            cTool6.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainElementsEstatePlugin_Polygon_ClickEventHandler);
            cTool5.SubOrHowTools.Add(cTool6);

            #endregion

            #endregion


            #region Contour Lines..

            // Contour editing sits directly in the category as an Element-type entry that is
            // attached to no base object type. Its two how-tools place height points and draw
            // height lines.
            PlugIn.ToolsData cTool7 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainEditContour"));
            cTool7.ToolName = ResourceHelper.GetString("TerrainEditContour");
            cTool7.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool7.ToolImageIndex = IconEditContour;
            cTool7.ToolTipText = cTool7.ToolName;
            cTool7.SubOrHowTools = new ToolsDataList();
            m_CategoryAndTools.CategoryTools.Add(cTool7);


            PlugIn.ToolsData cTool8 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainContoursHow1"));
            cTool8.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool8.ToolName = ResourceHelper.GetString("TerrainContoursHow1");
            cTool8.ToolTipText = cTool8.ToolName;
            cTool8.ToolImageIndex = IconGeoPoint;
            // Height-point how-tool, shown with the geo-point icon.
            cTool8.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormHeightPointPlugin_Point_ClickEventHandler);
            cTool7.SubOrHowTools.Add(cTool8);

            // Registers text properties for the BHeightPointText type, passing 0.
            p_PlugInHost.RegisterBasePropertiesObject(new TextProperties(typeof(BHeightPointText), 0));


            cTool8 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainContoursHow2"));
            cTool8.ToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool8.ToolName = ResourceHelper.GetString("TerrainContoursHow2");
            cTool8.ToolTipText = cTool8.ToolName;
            cTool8.ToolImageIndex = IconSpline;
            // Height-line how-tool with the spline icon. Its handler builds a
            // TerrainFormHeightLineToolPolygon.
            cTool8.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainFormHeightLinePlugin_ClickEventHandler);
            cTool7.SubOrHowTools.Add(cTool8);

            #endregion


            #region Terrain; Volume..

            // Volume entry: ElementPlusModal as its tool type, but shown in the ribbon as an
            // Element. Unlike the other top-level entries, it has a click handler of its own and
            // an empty child list, and clicking it opens a modal dialog instead of a drawing tool.
            PlugIn.ToolsData cTool9 = new PlugIn.ToolsData(ResourceHelper.GetGuid("TerrainVolume"));
            cTool9.ToolName = ResourceHelper.GetString("strTerrainVolume");
            cTool9.ToolType = PlugIn.ToolsData.TypeOfTool.ElementPlusModal;
            cTool9.RibbonToolType = PlugIn.ToolsData.TypeOfTool.Element;
            cTool9.ToolImageIndex = IconExcavation;
            cTool9.SubOrHowTools = new ToolsDataList();
            cTool9.RibbonGroup = TerrainRibbonGroups.TerrainVolume;
            cTool9.ToolClickHandler = new PlugIn.ToolClickEventHandler(TerrainVolumePlugin_ClickEventHandler);
            m_CategoryAndTools.CategoryTools.Add(cTool9);

            #endregion


            #region Register Category and Tools..

            // Hands the completed tree to the host on the Architectural ribbon tab. The group
            // argument is the enum member name "None", produced by ToString.
            p_PlugInHost.CategoryAddTools(m_CategoryAndTools, ApplicationRibbonTabs.Architectural, TerrainRibbonGroups.None.ToString());

            #endregion

            #endregion


            // Registers this plug-in as the owner of a configuration category and keeps the result
            // in the static field.
            m_ConfigCategory = (CyUtil.Configuration.CyConfigCategory)p_PlugInHost.RegisterConfigCategory(this);


            // Base terrain properties, constructed with false. The first branch of the dialog-page
            // handler serves this type.
            p_PlugInHost.RegisterBasePropertiesObject( new BaseTerrainProperties(false));


            // Register with any Layer and Element in System
            BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(TerrainDialogPagesEvents_AddingDialogPages);
        }

        /// <summary>
        /// Empty. The static ImageList and the AddingDialogPages subscription made in Initialize
        /// stay in place after it returns.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Each getter returns the value the constructor loaded, so resources changed later are not
        /// reflected.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
        }

        public string Author
        {
            get { return m_Author; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Version string read from the plug-in assembly in the constructor.
        /// </summary>
        public string Version
        {
            get { return m_Version; }
        }


        #region Event Handlers

        #region Terrain; Elements : Bed, Path, Terace, Water..

        /// <summary>
        /// All click handlers follow one pattern. Each builds a new drawing tool for the view's
        /// document and active foil, titled from a string resource, with null and
        /// ExclusiveMode.ToPickAnythingExceptObject. It then pushes that tool onto the same
        /// document's tool stack with true, so every click creates a fresh tool object.
        /// </summary>
        private static void TerrainElementBedPlugin_Polygon_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainElementBedToolPolygon(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementBedToolPolygon"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
                view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Polygon-line drawing for paths; the title key matches the key of its menu entry.
        /// </summary>
        private static void TerrainElementPathPlugin_PolygonLine_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainElementPathToolPolygon(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementPathToolPolygon"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Spline drawing for paths, the second of the two path how-tools.
        /// </summary>
        private static void TerrainElementPathPlugin_Spline_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainElementPathToolSpline(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementPathToolSpline"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Polygon drawing for terraces.
        /// </summary>
        private static void TerrainElementTerracePlugin_Polygon_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainElementTerraceToolPolygon(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementTerraceToolPolygon"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Polygon drawing for still water.
        /// </summary>
        private static void TerrainElementWaterPlugin_Polygon_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainElementWaterToolPolygon(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementWaterToolPolygon"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// River drawn as a polygon-line; its menu entry sits under the Water element.
        /// </summary>
        private static void TerrainElementRiverPlugin_Polygon_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainElementRiverToolPolygon(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementRiverToolPolygon"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Named for splines; builds TerrainElementRiverToolSpline, titled from the river spline
        /// key.
        /// </summary>
        private static void TerrainElementSplinePlugin_Spline_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainElementRiverToolSpline(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementRiverToolSpline"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        #endregion

        #region Terrain; Forms : Hill, Hollow, Plateau, Bank, Drain, Slope..

        /// <summary>
        /// Rectangle drawing for hills. The title uses the hill-specific key, while the menu entry
        /// shows the shared "TerrainFormToolRect" name.
        /// </summary>
        private static void TerrainFormHillPlugin_Rect_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormHillToolRect(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainFormHillToolRect"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Rectangle drawing for hollows, titled from the hollow-specific key.
        /// </summary>
        private static void TerrainFormHollowPlugin_Rect_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormHollowToolRect(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainFormHollowToolRect"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Rectangle drawing for plateaus, titled from the plateau-specific key.
        /// </summary>
        private static void TerrainFormPlateauPlugin_Rect_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormPlateauToolRect(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainFormPlateauToolRect"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Line drawing for banks, titled from "TerrainFormBankToolLine" rather than the shared
        /// menu name.
        /// </summary>
        private static void TerrainFormBankPlugin_Line_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormBankToolLine(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainFormBankToolLine"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Line drawing for drains, titled from "TerrainFormDrainToolLine".
        /// </summary>
        private static void TerrainFormDrainPlugin_Line_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormDrainToolLine(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainFormDrainToolLine"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Rectangle drawing for slopes; title key and menu name key are the same here.
        /// </summary>
        private static void TerrainFormSlopePlugin_Rect_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormSlopeToolRect(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainFormSlopeToolRect"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        #endregion

        #region Contour Lines..

        /// <summary>
        /// Places height points; titled from "TerrainContoursHow1", the same key as its menu entry.
        /// </summary>
        private static void TerrainFormHeightPointPlugin_Point_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormHeightPointToolPoint(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainContoursHow1"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        /// <summary>
        /// Draws height lines with a polygon-based tool titled from "TerrainContoursHow2".
        /// </summary>
        private static void TerrainFormHeightLinePlugin_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new TerrainFormHeightLineToolPolygon(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainContoursHow2"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        #endregion

        #region Terrain; Estate..
        /// <summary>
        /// Polygon drawing for estates, titled from "TerrainElementsHow4".
        /// </summary>
        private static void TerrainElementsEstatePlugin_Polygon_ClickEventHandler(IView view, Guid objectGuid)
        {
            Tool tool = new EstateToolPolygon(view.Document, view.ActiveFoil,
                ResourceHelper.GetString("TerrainElementsHow4"), null, Tool.ExclusiveMode.ToPickAnythingExceptObject);
            view.Document.ToolStack.Push(tool, true);
        }

        #endregion
        #region Terrain; Volume..

        /// <summary>
        /// Opens the excavation properties form modally; ShowDialog blocks until the form closes.
        /// No tool is pushed onto the tool stack, so the dialog is the whole action.
        /// </summary>
        private static void TerrainVolumePlugin_ClickEventHandler(IView view, Guid objectGuid)
        {
            // Show Dialog..
            new Brivelin.PlugIns.Terrain.Excavation.ExcavationProperties().ShowDialog();
        }

        #endregion

        #endregion

        #region Other Functions and EventHandlers

        /// <summary>
        /// called if Tool Properties Requested by the System
        /// </summary>
        static void TerrainDialogPagesEvents_AddingDialogPages(object sender, AddDialogPagesEventArgs e)
        {
            // Runs for every AddingDialogPages event raised through BaseProperties, because
            // Initialize subscribed to that static event. It tests the sender against each known
            // properties type in turn. The first match builds one page, binds it to the sender,
            // sets the tree and list terrain images, and adds it under e.ParentPageNode, or at the
            // root of e.PageContainer when that is null. A sender of any other type adds no page.
            if (sender is BaseTerrainProperties)
            {
                // The is-check above guarantees that this as-cast yields a non-null reference.
                BaseTerrainProperties t_prop = sender as BaseTerrainProperties;
                BaseTerrainPropertiesPage t_page = new BaseTerrainPropertiesPage();
                // Binds the new page to this sender object.
                t_page.SetDataReference(t_prop);
                // Both bitmaps are loaded again for every page created; every branch uses the same
                // two images.
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                // Nesting rule: the page becomes a child of the parent node when one is given,
                // otherwise a top-level node of the container.
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            /// <summary>
            /// Terrain; Forms...
            /// </summary>
            #region Forms

            else if (sender is TerrainFormHillProperties)
            {
                // The checks form an else-if chain, so the first matching type wins. If one listed
                // type derived from an earlier one, the earlier branch would build its page
                // instead.
                TerrainFormHillProperties t_prop = sender as TerrainFormHillProperties;
                TerrainFormHillPropertiesPage t_page = new TerrainFormHillPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainFormHollowProperties)
            {
                // Hollow properties get the hollow page.
                TerrainFormHollowProperties t_prop = sender as TerrainFormHollowProperties;
                TerrainFormHollowPropertiesPage t_page = new TerrainFormHollowPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainFormPlateauProperties)
            {
                // Plateau properties get the plateau page.
                TerrainFormPlateauProperties t_prop = sender as TerrainFormPlateauProperties;
                TerrainFormPlateauPropertiesPage t_page = new TerrainFormPlateauPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainFormBankProperties)
            {
                // Bank properties get the bank page.
                TerrainFormBankProperties t_prop = sender as TerrainFormBankProperties;
                TerrainFormBankPropertiesPage t_page = new TerrainFormBankPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainFormDrainProperties)
            {
                // Drain properties get the drain page.
                TerrainFormDrainProperties t_prop = sender as TerrainFormDrainProperties;
                TerrainFormDrainPropertiesPage t_page = new TerrainFormDrainPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainFormSlopeProperties)
            {
                // Slope properties get the slope page, the last of the six form branches.
                TerrainFormSlopeProperties t_prop = sender as TerrainFormSlopeProperties;
                TerrainFormSlopePropertiesPage t_page = new TerrainFormSlopePropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            #endregion

            /// <summary>
            /// Terrain; Elements...
            /// </summary>
            #region Elements

            else if (sender is TerrainFormHeightPointProperties)
            {
                // Height-point properties get their own page.
                TerrainFormHeightPointProperties t_prop = sender as TerrainFormHeightPointProperties;
                TerrainFormHeightPointPropertiesPage t_page = new TerrainFormHeightPointPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainElementBedProperties)
            {
                // Bed properties get the bed page.
                TerrainElementBedProperties t_prop = sender as TerrainElementBedProperties;
                TerrainElementBedPropertiesPage t_page = new TerrainElementBedPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainElementPathProperties)
            {
                // Path properties get the path page, for both the polygon-line and spline path
                // tools.
                TerrainElementPathProperties t_prop = sender as TerrainElementPathProperties;
                TerrainElementPathPropertiesPage t_page = new TerrainElementPathPropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainElementTerraceProperties)
            {
                // Terrace properties get the terrace page.
                TerrainElementTerraceProperties t_prop = sender as TerrainElementTerraceProperties;
                TerrainElementTerracePropertiesPage t_page = new TerrainElementTerracePropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            else if (sender is TerrainElementWaterProperties)
            {
                TerrainElementWaterProperties t_prop = sender as TerrainElementWaterProperties;
                // Still water gets the water page, and every other Style value gets the river
                // page. Both branches bind the same properties type, matching the river how-tools
                // placed under the Water element.
                if (t_prop.Style == TerrainElementWater.Style.Still)
                {
                    TerrainElementWaterPropertiesPage t_page = new TerrainElementWaterPropertiesPage();
                    t_page.SetDataReference(t_prop);
                    t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                    t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                    if (e.ParentPageNode != null)
                    {
                        e.ParentPageNode.PageNodes.Add(t_page);
                    }
                    else
                    {
                        e.PageContainer.PageNodes.Add(t_page);
                    }
                }
                else
                {
                    // River page bound to the same TerrainElementWaterProperties object that a
                    // still-water page would use.
                    TerrainElementRiverPropertiesPage t_page = new TerrainElementRiverPropertiesPage();
                    t_page.SetDataReference(t_prop);
                    t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                    t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                    if (e.ParentPageNode != null)
                    {
                        e.ParentPageNode.PageNodes.Add(t_page);
                    }
                    else
                    {
                        e.PageContainer.PageNodes.Add(t_page);
                    }
                }
            }

            #endregion

            /// <summary>
            /// Terrain; Contour Lines...
            /// </summary>
            #region Contour Lines

            else if (sender is TerrainFormHeightLineProperties)
            {
                // Height-line properties get their own page. This is the last branch, so a sender
                // matching none of the types falls through without adding a page.
                TerrainFormHeightLineProperties t_prop = sender as TerrainFormHeightLineProperties;
                TerrainFormHeightLinePropertiesPage t_page = new TerrainFormHeightLinePropertiesPage();
                t_page.SetDataReference(t_prop);
                t_page.TreeImage = ResourceHelper.LoadBitmap("imgTerrain16");
                t_page.ListImage = ResourceHelper.LoadBitmap("imgTerrain32");
                if (e.ParentPageNode != null)
                {
                    e.ParentPageNode.PageNodes.Add(t_page);
                }
                else
                {
                    e.PageContainer.PageNodes.Add(t_page);
                }
            }

            #endregion

        }

        #endregion
    }
}
