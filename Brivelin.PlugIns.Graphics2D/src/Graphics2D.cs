/*
 * Registers a 2D drawing plug-in with its host: a category of point, line, circle, rectangle,
 * ellipse, arc, polygon and image tools, plus five edit tools for parallel copy, trimming,
 * splitting and contours. Initialize first fills the static image list, then builds the nested
 * tool entries, registers one properties object per base object type, and hands the category to
 * the host. It then attaches the static property-page handler, registers options controls, and
 * registers the edit tools with their type filters and two keyboard shortcuts. The static click
 * handlers run later with a view and a tool id, and push new tools onto the document's tool stack.
 * The image list and index fields are shared state: InitializeImageList writes them and Initialize
 * reads them.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyPlugIn;
using Brivelin.PlugIns.Graphics2D.Editing;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Brivelin.PlugIns.Graphics2D
{
    /// <summary>
    /// The instance holds only the four metadata strings. The image list, the index fields and
    /// every click handler are static, so one set of icons and handlers serves any number of
    /// instances.
    /// </summary>
    public class Graphics2D : IPlugIn
    {
        /// <summary>
        /// One list holds the category icon, every drawing-tool icon and every edit-tool icon. The
        /// same reference goes to the category data and to each ModificationToolbarAddTool call, so
        /// all of them resolve their indices against this list.
        /// </summary>
        private static readonly ImageList imageList = new ImageList();

        /// <summary>
        /// Used twice: as the icon of the drawing category and as the group icon passed with every
        /// edit tool. Until InitializeImageList runs, this and every other index field holds the
        /// default 0, which would point every entry at the first image.
        /// </summary>
        private static int categoryImageIndex;

        /// <summary>
        /// Each index field below holds the position that ImageList.Images.Add returned for one
        /// bitmap. Icons are looked up only through these fields, never by a literal number.
        /// </summary>
        private static int point1ImageIndex;

        private static int pointHow1ImageIndex;

        private static int line1ImageIndex;

        private static int lineHow1ImageIndex;

        /// <summary>
        /// Used by the parallel-line sub-tool, which is registered under the "LineHow2" resource
        /// key.
        /// </summary>
        private static int lineHow2ImageIndex;

        private static int arc1ImageIndex;

        private static int arcHow1ImageIndex;

        private static int arcHow2ImageIndex;

        private static int arcHow3ImageIndex;

        private static int circle1ImageIndex;

        private static int circleHow1ImageIndex;

        private static int circleHow2ImageIndex;

        private static int circleHow3ImageIndex;

        private static int polygon1ImageIndex;

        private static int polygonHow1ImageIndex;

        /// <summary>
        /// Shared by two entries: the open-polygon sub-tool and the line-path sub-tool under the
        /// line entry. No bitmap of its own is loaded for the line path.
        /// </summary>
        private static int polygonHow2ImageIndex;

        /// <summary>
        /// Used by the parallel-polygon sub-tool.
        /// </summary>
        private static int polygonHow3ImageIndex;

        private static int rect1ImageIndex;

        private static int rectHow1ImageIndex;

        private static int rectHow2ImageIndex;

        private static int ellipse1ImageIndex;

        private static int ellipseHow1ImageIndex;

        private static int ellipseHow2ImageIndex;

        private static int ellipseHow3ImageIndex;

        /// <summary>
        /// The image entry and its two sub-tools use the last three shape bitmaps, which sit at
        /// positions 25, 26 and 27 of the list.
        /// </summary>
        private static int image1ImageIndex;

        private static int imageHow1ImageIndex;

        private static int imageHow2ImageIndex;

        /// <summary>
        /// The five edit-tool indices are filled last, so they take positions 28 to 32. They are
        /// read by the EditToolsData entries and never by the drawing category.
        /// </summary>
        private static int copyParallelImageIndex;

        private static int trimLinesImageIndex;

        private static int trimTwoLinesImageIndex;

        private static int splitLinesImageIndex;

        private static int createContourImageIndex;

        /// <summary>
        /// The four metadata fields are set once in the constructor and are read-only afterwards.
        /// The property getters below return them unchanged.
        /// </summary>
        private readonly string name;

        private readonly string description;

        private readonly string author;

        private readonly string version;

        /// <summary>
        /// The name, description and author come from localized resources. The version is read from
        /// the executing assembly at construction.
        /// </summary>
        public Graphics2D()
        {
            // The strings are read once here and cached. A culture change after construction does
            // not alter Name, Description or Author.
            this.name = ResourceHelper.GetString("PlugInName");
            this.description = ResourceHelper.GetString("PlugInDescription");
            this.author = ResourceHelper.GetString("PlugInAuthor");
            this.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Each of these four properties only returns a value that the constructor stored, so
        /// reading them has no side effects.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
        }

        public string Author
        {
            get
            {
                return this.author;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }
        }

        /// <summary>
        /// Builds everything in one fixed order: icons, drawing category, properties objects,
        /// handing over the category, the page handler, options controls, edit-tool toolbar
        /// entries, and then the edit-tool registrations with their filters and shortcuts. The host
        /// must call it once, after construction and before any click handler can fire.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            // The image list must be filled first, because every ToolImageIndex below reads an
            // index field that InitializeImageList sets.
            Graphics2D.InitializeImageList();
            // The category is keyed by a GUID from resources and carries the plug-in itself, the
            // shared image list and the category icon index.
            CategoryToolsData categoryToolsDatum = new CategoryToolsData(ResourceHelper.GetGuid("Graphics2D"))
            {
                CategoryPlugIn = this,
                CategoryAndToolsImageList = Graphics2D.imageList,
                CategoryImageIndex = Graphics2D.categoryImageIndex,
                CategoryName = ResourceHelper.GetString("CategoryName")
            };
            // The tooltip is the localized category name itself, with no separate tooltip
            // resource.
            categoryToolsDatum.CategoryToolTipText = categoryToolsDatum.CategoryName;
            // The list must exist before the Add calls below, because every top-level shape entry
            // is appended through it.
            categoryToolsDatum.CategoryTools = new ToolsDataList();
            // Top-level shape entries get no click handler. Each one groups its sub-tools in
            // SubOrHowTools, and only the sub-tools call a static handler in this class.
            ToolsData pointEntry = new ToolsData(ResourceHelper.GetGuid("Point1"))
            {
                ToolName = ResourceHelper.GetString("Point1")
            };
            // Every entry in this method, top-level or sub-tool, is a button.
            pointEntry.ToolType = ToolsData.TypeOfTool.Button;
            pointEntry.ToolImageIndex = Graphics2D.point1ImageIndex;
            pointEntry.ToolTipText = pointEntry.ToolName;
            // The sub-tool list is created before the point's single sub-tool is added.
            pointEntry.SubOrHowTools = new ToolsDataList();
            categoryToolsDatum.CategoryTools.Add(pointEntry);
            ToolsData pointHowEntry = new ToolsData(ResourceHelper.GetGuid("PointHow1"));
            pointHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            pointHowEntry.ToolName = ResourceHelper.GetString("PointHow1");
            pointHowEntry.ToolTipText = pointHowEntry.ToolName;
            pointHowEntry.ToolImageIndex = Graphics2D.pointHow1ImageIndex;
            // The handler delegate wraps a static method, so it does not keep this plug-in
            // instance alive.
            pointHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.PointToolClick);
            // Each top-level entry is bound to its base object type with the same second argument,
            // 0, that the matching properties object gets.
            pointEntry.AttachToBaseObjectType(typeof(BasePoint), 0);
            pointEntry.SubOrHowTools.Add(pointHowEntry);
            // OnAddingDialogPages recognizes senders of this class and adds the point page for
            // them.
            Point2DProperties point2DProperty = new Point2DProperties(typeof(BasePoint), 0);
            plugInHost.RegisterBasePropertiesObject(point2DProperty);
            // The line entry gets three sub-tools, added in this order: plain line, line path,
            // then parallel line. That order differs from the numbering of their resource keys
            // (LineHow1, LineHow3, LineHow2).
            ToolsData lineEntry = new ToolsData(ResourceHelper.GetGuid("Line1"))
            {
                ToolName = ResourceHelper.GetString("Line1")
            };
            lineEntry.ToolType = ToolsData.TypeOfTool.Button;
            lineEntry.ToolImageIndex = Graphics2D.line1ImageIndex;
            lineEntry.ToolTipText = lineEntry.ToolName;
            lineEntry.SubOrHowTools = new ToolsDataList();
            lineEntry.AttachToBaseObjectType(typeof(BaseLine), 0);
            categoryToolsDatum.CategoryTools.Add(lineEntry);
            ToolsData lineHowEntry = new ToolsData(ResourceHelper.GetGuid("LineHow1"));
            lineHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            lineHowEntry.ToolName = ResourceHelper.GetString("LineHow1");
            lineHowEntry.ToolTipText = lineHowEntry.ToolName;
            lineHowEntry.ToolImageIndex = Graphics2D.lineHow1ImageIndex;
            lineHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.LineToolClick);
            lineEntry.SubOrHowTools.Add(lineHowEntry);
            // The resource key is "LineHow3" even though this is the second sub-tool added. The
            // GUID and the name both come from that key.
            ToolsData linePathHowEntry = new ToolsData(ResourceHelper.GetGuid("LineHow3"));
            linePathHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            linePathHowEntry.ToolName = ResourceHelper.GetString("LineHow3");
            linePathHowEntry.ToolTipText = linePathHowEntry.ToolName;
            // The line-path tool reuses the open-polygon icon, and no separate bitmap is loaded
            // for it.
            linePathHowEntry.ToolImageIndex = Graphics2D.polygonHow2ImageIndex;
            linePathHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.LinePathToolClick);
            lineEntry.SubOrHowTools.Add(linePathHowEntry);
            // The parallel-line sub-tool is added third, under the "LineHow2" key, with the icon
            // loaded from LineHow2.bmp.
            ToolsData lineParallelHowEntry = new ToolsData(ResourceHelper.GetGuid("LineHow2"));
            lineParallelHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            lineParallelHowEntry.ToolName = ResourceHelper.GetString("LineHow2");
            lineParallelHowEntry.ToolTipText = lineParallelHowEntry.ToolName;
            lineParallelHowEntry.ToolImageIndex = Graphics2D.lineHow2ImageIndex;
            lineParallelHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.LineParallelToolClick);
            lineEntry.SubOrHowTools.Add(lineParallelHowEntry);
            // Both line registrations use Line2DProperties, so OnAddingDialogPages gives plain
            // lines and line paths the same line page.
            Line2DProperties line2DProperty = new Line2DProperties(typeof(BaseLine), 0);
            plugInHost.RegisterBasePropertiesObject(line2DProperty);
            // Line paths share the line property page through a second registration keyed on
            // BaseLinePath.
            Line2DProperties linePathProperty = new Line2DProperties(typeof(BaseLinePath), 0);
            plugInHost.RegisterBasePropertiesObject(linePathProperty);
            // Runs after both Line2DProperties registrations, next to the other line setup.
            LineProperties.LoadUserTypes();
            // The circle entry has three sub-tools: ordinary, diameter and three-radius. They
            // differ only in the handler each one is given.
            ToolsData circleEntry = new ToolsData(ResourceHelper.GetGuid("Circle1"))
            {
                ToolName = ResourceHelper.GetString("Circle1")
            };
            circleEntry.ToolType = ToolsData.TypeOfTool.Button;
            circleEntry.ToolImageIndex = Graphics2D.circle1ImageIndex;
            circleEntry.ToolTipText = circleEntry.ToolName;
            circleEntry.SubOrHowTools = new ToolsDataList();
            circleEntry.AttachToBaseObjectType(typeof(BaseCircle), 0);
            categoryToolsDatum.CategoryTools.Add(circleEntry);
            ToolsData circleHowEntry = new ToolsData(ResourceHelper.GetGuid("CircleHow1"));
            circleHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            circleHowEntry.ToolName = ResourceHelper.GetString("CircleHow1");
            circleHowEntry.ToolTipText = circleHowEntry.ToolName;
            circleHowEntry.ToolImageIndex = Graphics2D.circleHow1ImageIndex;
            circleHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CircleToolClick);
            circleEntry.SubOrHowTools.Add(circleHowEntry);
            // The variable is reused for the next sub-tool. The previous entry is already in
            // SubOrHowTools, so reassigning the variable does not remove or change that entry.
            circleHowEntry = new ToolsData(ResourceHelper.GetGuid("CircleHow2"));
            circleHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            circleHowEntry.ToolName = ResourceHelper.GetString("CircleHow2");
            circleHowEntry.ToolTipText = circleHowEntry.ToolName;
            circleHowEntry.ToolImageIndex = Graphics2D.circleHow2ImageIndex;
            circleHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CircleDiameterToolClick);
            circleEntry.SubOrHowTools.Add(circleHowEntry);
            circleHowEntry = new ToolsData(ResourceHelper.GetGuid("CircleHow3"));
            circleHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            circleHowEntry.ToolName = ResourceHelper.GetString("CircleHow3");
            circleHowEntry.ToolTipText = circleHowEntry.ToolName;
            circleHowEntry.ToolImageIndex = Graphics2D.circleHow3ImageIndex;
            circleHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CircleThreeRadiusToolClick);
            circleEntry.SubOrHowTools.Add(circleHowEntry);
            // Circles get a Filled2DProperties object tagged Filled2DType.Circle. The rectangle,
            // ellipse, arc and polygon entries below register the same class with their own tags,
            // and all five reach the fill page.
            Filled2DProperties circleProperty = new Filled2DProperties(typeof(BaseCircle), 0, Filled2DType.Circle);
            plugInHost.RegisterBasePropertiesObject(circleProperty);
            // The rectangle entry has two sub-tools: a normal rectangle and a rounded one.
            ToolsData rectEntry = new ToolsData(ResourceHelper.GetGuid("Rect1"))
            {
                ToolName = ResourceHelper.GetString("Rect1")
            };
            rectEntry.ToolType = ToolsData.TypeOfTool.Button;
            rectEntry.ToolImageIndex = Graphics2D.rect1ImageIndex;
            rectEntry.ToolTipText = rectEntry.ToolName;
            rectEntry.SubOrHowTools = new ToolsDataList();
            rectEntry.AttachToBaseObjectType(typeof(BaseRect), 0);
            categoryToolsDatum.CategoryTools.Add(rectEntry);
            ToolsData rectHowEntry = new ToolsData(ResourceHelper.GetGuid("RectHow1"));
            rectHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            rectHowEntry.ToolName = ResourceHelper.GetString("RectHow1");
            rectHowEntry.ToolTipText = rectHowEntry.ToolName;
            rectHowEntry.ToolImageIndex = Graphics2D.rectHow1ImageIndex;
            rectHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.RectToolClick);
            rectEntry.SubOrHowTools.Add(rectHowEntry);
            // The same variable reuse as for the circles: the first rectangle sub-tool has already
            // been added before this reassignment.
            rectHowEntry = new ToolsData(ResourceHelper.GetGuid("RectHow2"));
            rectHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            rectHowEntry.ToolName = ResourceHelper.GetString("RectHow2");
            rectHowEntry.ToolTipText = rectHowEntry.ToolName;
            rectHowEntry.ToolImageIndex = Graphics2D.rectHow2ImageIndex;
            rectHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.RoundedRectToolClick);
            rectEntry.SubOrHowTools.Add(rectHowEntry);
            // This uses the Rect fill tag, which is the same tag that the image properties object
            // passes later.
            Filled2DProperties rectProperty = new Filled2DProperties(typeof(BaseRect), 0, Filled2DType.Rect);
            plugInHost.RegisterBasePropertiesObject(rectProperty);
            // The ellipse entry mirrors the circle entry: three sub-tools with ordinary, diameter
            // and three-radius handlers.
            ToolsData ellipseEntry = new ToolsData(ResourceHelper.GetGuid("Ellipse1"))
            {
                ToolName = ResourceHelper.GetString("Ellipse1")
            };
            ellipseEntry.ToolType = ToolsData.TypeOfTool.Button;
            ellipseEntry.ToolImageIndex = Graphics2D.ellipse1ImageIndex;
            ellipseEntry.ToolTipText = ellipseEntry.ToolName;
            ellipseEntry.SubOrHowTools = new ToolsDataList();
            ellipseEntry.AttachToBaseObjectType(typeof(BaseEllipse), 0);
            categoryToolsDatum.CategoryTools.Add(ellipseEntry);
            ToolsData ellipseHowEntry = new ToolsData(ResourceHelper.GetGuid("EllipseHow1"));
            ellipseHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            ellipseHowEntry.ToolName = ResourceHelper.GetString("EllipseHow1");
            ellipseHowEntry.ToolTipText = ellipseHowEntry.ToolName;
            ellipseHowEntry.ToolImageIndex = Graphics2D.ellipseHow1ImageIndex;
            ellipseHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.EllipseToolClick);
            ellipseEntry.SubOrHowTools.Add(ellipseHowEntry);
            ellipseHowEntry = new ToolsData(ResourceHelper.GetGuid("EllipseHow2"));
            ellipseHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            ellipseHowEntry.ToolName = ResourceHelper.GetString("EllipseHow2");
            ellipseHowEntry.ToolTipText = ellipseHowEntry.ToolName;
            ellipseHowEntry.ToolImageIndex = Graphics2D.ellipseHow2ImageIndex;
            ellipseHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.EllipseDiameterToolClick);
            ellipseEntry.SubOrHowTools.Add(ellipseHowEntry);
            ellipseHowEntry = new ToolsData(ResourceHelper.GetGuid("EllipseHow3"));
            ellipseHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            ellipseHowEntry.ToolName = ResourceHelper.GetString("EllipseHow3");
            ellipseHowEntry.ToolTipText = ellipseHowEntry.ToolName;
            ellipseHowEntry.ToolImageIndex = Graphics2D.ellipseHow3ImageIndex;
            ellipseHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.EllipseThreeRadiusToolClick);
            ellipseEntry.SubOrHowTools.Add(ellipseHowEntry);
            // Ellipses use the fill-properties class with the Ellipse tag.
            Filled2DProperties ellipseProperty = new Filled2DProperties(typeof(BaseEllipse), 0, Filled2DType.Ellipse);
            plugInHost.RegisterBasePropertiesObject(ellipseProperty);
            // The arc entry is built with plain assignments instead of an object initializer. The
            // result is the same as for the shapes above.
            ToolsData arcEntry = new ToolsData(ResourceHelper.GetGuid("Arc1"));
            arcEntry.ToolName = ResourceHelper.GetString("Arc1");
            arcEntry.ToolType = ToolsData.TypeOfTool.Button;
            arcEntry.ToolImageIndex = Graphics2D.arc1ImageIndex;
            arcEntry.ToolTipText = arcEntry.ToolName;
            arcEntry.SubOrHowTools = new ToolsDataList();
            arcEntry.AttachToBaseObjectType(typeof(BaseArc), 0);
            categoryToolsDatum.CategoryTools.Add(arcEntry);
            ToolsData arcHowEntry = new ToolsData(ResourceHelper.GetGuid("ArcHow1"));
            arcHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            arcHowEntry.ToolName = ResourceHelper.GetString("ArcHow1");
            arcHowEntry.ToolTipText = arcHowEntry.ToolName;
            arcHowEntry.ToolImageIndex = Graphics2D.arcHow1ImageIndex;
            arcHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ArcThreePointToolClick);
            arcEntry.SubOrHowTools.Add(arcHowEntry);
            arcHowEntry = new ToolsData(ResourceHelper.GetGuid("ArcHow2"));
            arcHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            arcHowEntry.ToolName = ResourceHelper.GetString("ArcHow2");
            arcHowEntry.ToolTipText = arcHowEntry.ToolName;
            arcHowEntry.ToolImageIndex = Graphics2D.arcHow2ImageIndex;
            arcHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ArcTangentToolClick);
            arcEntry.SubOrHowTools.Add(arcHowEntry);
            arcHowEntry = new ToolsData(ResourceHelper.GetGuid("ArcHow3"));
            arcHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            arcHowEntry.ToolName = ResourceHelper.GetString("ArcHow3");
            arcHowEntry.ToolTipText = arcHowEntry.ToolName;
            arcHowEntry.ToolImageIndex = Graphics2D.arcHow3ImageIndex;
            arcHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ArcBulgePointToolClick);
            arcEntry.SubOrHowTools.Add(arcHowEntry);
            // Arcs are handled by the fill-properties class, tagged Arc, rather than by the line
            // properties.
            Filled2DProperties arcProperty = new Filled2DProperties(typeof(BaseArc), 0, Filled2DType.Arc);
            plugInHost.RegisterBasePropertiesObject(arcProperty);
            // The polygon entry has three sub-tools: closed, open and parallel polygon.
            ToolsData polygonEntry = new ToolsData(ResourceHelper.GetGuid("Polygon1"));
            polygonEntry.ToolName = ResourceHelper.GetString("Polygon1");
            polygonEntry.ToolType = ToolsData.TypeOfTool.Button;
            polygonEntry.ToolImageIndex = Graphics2D.polygon1ImageIndex;
            polygonEntry.ToolTipText = polygonEntry.ToolName;
            polygonEntry.SubOrHowTools = new ToolsDataList();
            polygonEntry.AttachToBaseObjectType(typeof(BasePoly), 0);
            categoryToolsDatum.CategoryTools.Add(polygonEntry);
            ToolsData polygonHowEntry = new ToolsData(ResourceHelper.GetGuid("PolygonHow1"));
            polygonHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            polygonHowEntry.ToolName = ResourceHelper.GetString("PolygonHow1");
            polygonHowEntry.ToolTipText = polygonHowEntry.ToolName;
            polygonHowEntry.ToolImageIndex = Graphics2D.polygonHow1ImageIndex;
            polygonHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ClosedPolyToolClick);
            polygonEntry.SubOrHowTools.Add(polygonHowEntry);
            polygonHowEntry = new ToolsData(ResourceHelper.GetGuid("PolygonHow2"));
            polygonHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            polygonHowEntry.ToolName = ResourceHelper.GetString("PolygonHow2");
            polygonHowEntry.ToolTipText = polygonHowEntry.ToolName;
            polygonHowEntry.ToolImageIndex = Graphics2D.polygonHow2ImageIndex;
            polygonHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.OpenPolyToolClick);
            polygonEntry.SubOrHowTools.Add(polygonHowEntry);
            polygonHowEntry = new ToolsData(ResourceHelper.GetGuid("PolygonHow3"));
            polygonHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            polygonHowEntry.ToolName = ResourceHelper.GetString("PolygonHow3");
            polygonHowEntry.ToolTipText = polygonHowEntry.ToolName;
            polygonHowEntry.ToolImageIndex = Graphics2D.polygonHow3ImageIndex;
            polygonHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.PolyParallelToolClick);
            polygonEntry.SubOrHowTools.Add(polygonHowEntry);
            // Polygons of every kind share one Filled2DProperties registration, tagged Poly.
            Filled2DProperties polyProperty = new Filled2DProperties(typeof(BasePoly), 0, Filled2DType.Poly);
            plugInHost.RegisterBasePropertiesObject(polyProperty);
            // The image entry has two sub-tools. Their handlers ask for a file before they push
            // anything.
            ToolsData imageEntry = new ToolsData(ResourceHelper.GetGuid("Image1"));
            imageEntry.ToolName = ResourceHelper.GetString("Image1");
            imageEntry.ToolType = ToolsData.TypeOfTool.Button;
            imageEntry.ToolImageIndex = Graphics2D.image1ImageIndex;
            imageEntry.ToolTipText = imageEntry.ToolName;
            imageEntry.SubOrHowTools = new ToolsDataList();
            imageEntry.AttachToBaseObjectType(typeof(BaseImage), 0);
            categoryToolsDatum.CategoryTools.Add(imageEntry);
            ToolsData imageHowEntry = new ToolsData(ResourceHelper.GetGuid("ImageHow1"));
            imageHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            imageHowEntry.ToolName = ResourceHelper.GetString("ImageHow1");
            imageHowEntry.ToolTipText = imageHowEntry.ToolName;
            imageHowEntry.ToolImageIndex = Graphics2D.imageHow1ImageIndex;
            imageHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ImageToolClick);
            imageEntry.SubOrHowTools.Add(imageHowEntry);
            imageHowEntry = new ToolsData(ResourceHelper.GetGuid("ImageHow2"));
            imageHowEntry.ToolType = ToolsData.TypeOfTool.Button;
            imageHowEntry.ToolName = ResourceHelper.GetString("ImageHow2");
            imageHowEntry.ToolTipText = imageHowEntry.ToolName;
            imageHowEntry.ToolImageIndex = Graphics2D.imageHow2ImageIndex;
            imageHowEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.RoundedImageToolClick);
            imageEntry.SubOrHowTools.Add(imageHowEntry);
            // Images use the image property page, with the rectangle fill type.
            Image2DProperties image2DProperty = new Image2DProperties(typeof(BaseImage), 0, Filled2DType.Rect);
            plugInHost.RegisterBasePropertiesObject(image2DProperty);
            // The whole category is handed to the host only once all drawing tools and sub-tools
            // have been added to it.
            plugInHost.CategoryAddTools(categoryToolsDatum, ApplicationRibbonTabs.Layout, LayoutRibbonGroups.Basic.ToString());
            // This is a static event subscription that is never removed. Dispose is empty, so the
            // handler stays attached for the life of the process.
            BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(Graphics2D.OnAddingDialogPages);
            // Only the line and polygon tools register an options control.
            Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(LineTool), ResourceHelper.GetString("strToolLineDescription"));
            // This is the second and last options-control registration. The line registration
            // comes just before it.
            Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(PolyTool), ResourceHelper.GetString("strToolPolyDescription"));
            // This group name is read once and passed unchanged to all five
            // ModificationToolbarAddTool calls.
            string editToolsName = ResourceHelper.GetString("strEditTools");
            // Each edit-tool entry is built and put on the toolbar here. Its TypeFilter is filled
            // and the application registration is done further down, in the same order as the
            // entries are created.
            EditToolsData copyParallelEntry = new EditToolsData(ResourceHelper.GetGuid("ToolCopyParallel"));
            copyParallelEntry.ToolType = ToolsData.TypeOfTool.Button;
            copyParallelEntry.ToolName = ResourceHelper.GetString("strToolCopyParallel");
            copyParallelEntry.ToolTipText = copyParallelEntry.ToolName;
            copyParallelEntry.ToolImageIndex = Graphics2D.copyParallelImageIndex;
            // The same handler runs for a toolbar click and for a context-menu call.
            // CopyParallelToolClick tells the two apart through the toolId it receives.
            copyParallelEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CopyParallelToolClick);
            // All edit tools share the "strEditTools" group name and category icon, and go into
            // the Arrange group of the Edit ribbon tab.
            plugInHost.ModificationToolbarAddTool(editToolsName, Graphics2D.categoryImageIndex, Graphics2D.imageList, copyParallelEntry, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            // The trim tool later also gets the T shortcut, once its filter is filled and it is
            // registered.
            EditToolsData trimLinesEntry = new EditToolsData(ResourceHelper.GetGuid("ToolTrimLines"));
            trimLinesEntry.ToolType = ToolsData.TypeOfTool.Button;
            trimLinesEntry.ToolName = ResourceHelper.GetString("strToolTrimLines");
            trimLinesEntry.ToolTipText = trimLinesEntry.ToolName;
            trimLinesEntry.ToolImageIndex = Graphics2D.trimLinesImageIndex;
            // Trimming is limited to 2D views. Split, contour and parallel copy set no such flag.
            trimLinesEntry.SupportView2DOnly = true;
            trimLinesEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.TrimLinesToolClick);
            plugInHost.ModificationToolbarAddTool(editToolsName, Graphics2D.categoryImageIndex, Graphics2D.imageList, trimLinesEntry, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            // The trim-two-lines entry is set up like the trim entry, limited to 2D views. It gets
            // the Z shortcut later.
            EditToolsData trimTwoLinesEntry = new EditToolsData(ResourceHelper.GetGuid("ToolTrimTwoLines"));
            trimTwoLinesEntry.ToolType = ToolsData.TypeOfTool.Button;
            trimTwoLinesEntry.ToolName = ResourceHelper.GetString("strToolTrimTwoLines");
            trimTwoLinesEntry.ToolTipText = trimTwoLinesEntry.ToolName;
            trimTwoLinesEntry.ToolImageIndex = Graphics2D.trimTwoLinesImageIndex;
            trimTwoLinesEntry.SupportView2DOnly = true;
            trimTwoLinesEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.TrimTwoLinesToolClick);
            plugInHost.ModificationToolbarAddTool(editToolsName, Graphics2D.categoryImageIndex, Graphics2D.imageList, trimTwoLinesEntry, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            // The split entry sets no 2D-only flag and gets no shortcut.
            EditToolsData splitLinesEntry = new EditToolsData(ResourceHelper.GetGuid("ToolSplitLines"));
            splitLinesEntry.ToolType = ToolsData.TypeOfTool.Button;
            splitLinesEntry.ToolName = ResourceHelper.GetString("strToolSplitLines");
            splitLinesEntry.ToolTipText = splitLinesEntry.ToolName;
            splitLinesEntry.ToolImageIndex = Graphics2D.splitLinesImageIndex;
            splitLinesEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.SplitLinesToolClick);
            plugInHost.ModificationToolbarAddTool(editToolsName, Graphics2D.categoryImageIndex, Graphics2D.imageList, splitLinesEntry, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            // The contour entry is the last edit tool. Its handler may finish the whole operation
            // at once when an object is already selected.
            EditToolsData createContourEntry = new EditToolsData(ResourceHelper.GetGuid("ToolCreateContour"));
            createContourEntry.ToolType = ToolsData.TypeOfTool.Button;
            createContourEntry.ToolName = ResourceHelper.GetString("strToolCreateContour");
            createContourEntry.ToolTipText = createContourEntry.ToolName;
            createContourEntry.ToolImageIndex = Graphics2D.createContourImageIndex;
            createContourEntry.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CreateContourToolClick);
            plugInHost.ModificationToolbarAddTool(editToolsName, Graphics2D.categoryImageIndex, Graphics2D.imageList, createContourEntry, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            // Each edit tool's type filter is filled from its SupportedObjectTypes before the tool
            // is registered with the application. Registering first could expose an empty filter.
            Type[] supportedObjectTypes = ToolCopyParallel.SupportedObjectTypes;
            // Each supported type is added to the filter in array order. An empty array would
            // leave the filter empty.
            for (int i = 0; i < supportedObjectTypes.Length; i++)
            {
                Type type = supportedObjectTypes[i];
                copyParallelEntry.TypeFilter.IncludeTypes.Add(type);
            }
            // The copy-parallel entry is registered only after its filter holds every type in
            // ToolCopyParallel.SupportedObjectTypes.
            Brivelin.CyCore.Application.RegisterEditToolsData(copyParallelEntry);
            // The same filter-then-register pattern repeats for the four remaining edit tools,
            // each reading its own tool class's type list.
            Type[] trimLinesTypes = ToolTrimLines.SupportedObjectTypes;
            for (int j = 0; j < trimLinesTypes.Length; j++)
            {
                Type type = trimLinesTypes[j];
                trimLinesEntry.TypeFilter.IncludeTypes.Add(type);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(trimLinesEntry);
            // T opens the trim tool through the view's shortcut table. TrimLinesToolClick then
            // takes a single selected object when called with RegisteredShortcutMenuID.
            ViewMapGeo.RegisteredShortcuts.Add(System.Windows.Forms.Keys.T, trimLinesEntry);
            // The trim-two-lines filter is filled from its own tool class, not from ToolTrimLines,
            // even though both work on lines.
            Type[] trimTwoLinesTypes = ToolTrimTwoLines.SupportedObjectTypes;
            for (int k = 0; k < trimTwoLinesTypes.Length; k++)
            {
                Type type = trimTwoLinesTypes[k];
                trimTwoLinesEntry.TypeFilter.IncludeTypes.Add(type);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(trimTwoLinesEntry);
            // Z opens the trim-two-lines tool. Adding the same key twice to RegisteredShortcuts
            // may throw if it is a dictionary, so Initialize must run only once per process.
            ViewMapGeo.RegisteredShortcuts.Add(System.Windows.Forms.Keys.Z, trimTwoLinesEntry);
            // The split filter comes from ToolSplitLines.SupportedObjectTypes, and the entry is
            // then registered without a shortcut.
            Type[] splitLinesTypes = ToolSplitLines.SupportedObjectTypes;
            for (int l = 0; l < splitLinesTypes.Length; l++)
            {
                Type type = splitLinesTypes[l];
                splitLinesEntry.TypeFilter.IncludeTypes.Add(type);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(splitLinesEntry);
            // The contour tool is registered last. Only trim and trim-two-lines have shortcuts.
            Type[] createContourTypes = ToolCreateContour.SupportedObjectTypes;
            for (int m = 0; m < createContourTypes.Length; m++)
            {
                Type type = createContourTypes[m];
                createContourEntry.TypeFilter.IncludeTypes.Add(type);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(createContourEntry);
        }

        /// <summary>
        /// Nothing is released here. The static image list and the event handler outlive the
        /// plug-in instance.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Every click handler does nothing unless there is a graphic view with a document. Each
        /// pushes a newly built tool onto the document's tool stack.
        /// </summary>
        private static void PointToolClick(IView view, Guid toolId)
        {
            // The && operators are evaluated left to right, so view.Document is read only after
            // the view is known to be a non-null graphic view. Every handler in this class uses
            // this same guard.
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // The point tool is built on the view's active foil and given the localized
                // "strPoint" name.
                Tool pointTool = new PointTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoint"));
                // Every drawing-tool handler passes true as the second Push argument. Only the
                // edit-tool handlers vary it.
                view.Document.ToolStack.Push(pointTool, true);
            }
        }

        /// <summary>
        /// Runs for the "LineHow1" sub-tool. Unlike the point handler, it passes no name string to
        /// the tool.
        /// </summary>
        private static void LineToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool lineTool = new LineTool(view.Document, view.ActiveFoil);
                view.Document.ToolStack.Push(lineTool, true);
            }
        }

        /// <summary>
        /// Runs for the "LineHow2" sub-tool and pushes the parallel-line tool, which takes only the
        /// document and the active foil.
        /// </summary>
        private static void LineParallelToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool lineToolParallel = new LineToolParallel(view.Document, view.ActiveFoil);
                view.Document.ToolStack.Push(lineToolParallel, true);
            }
        }

        /// <summary>
        /// Runs for the "LineHow3" sub-tool, the second entry under the line category.
        /// </summary>
        private static void LinePathToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // The line-path tool is built as an open polygon type, just like
                // OpenPolyToolClick.
                Tool linePathTool = new LinePathTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strLinePath"), ToolPolygon.PolyType.Open);
                view.Document.ToolStack.Push(linePathTool, true);
            }
        }

        /// <summary>
        /// Runs for the "CircleHow1" sub-tool. The three circle handlers pass the same null,
        /// ExclusiveMode.None and trailing false, so the variants differ only in point count and
        /// CircleType.
        /// </summary>
        private static void CircleToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // The numeric argument is the point count for each variant: 2 for the ordinary and
                // diameter circle, 3 for the three-radius circle.
                Tool circleTool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 2, ToolCircle.CircleType.Ordinary, false);
                view.Document.ToolStack.Push(circleTool, true);
            }
        }

        /// <summary>
        /// Runs for the "CircleHow2" sub-tool: 2 points with CircleType.Diameter.
        /// </summary>
        private static void CircleDiameterToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool circleTool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 2, ToolCircle.CircleType.Diameter, false);
                view.Document.ToolStack.Push(circleTool, true);
            }
        }

        /// <summary>
        /// Runs for the "CircleHow3" sub-tool: 3 points with CircleType.ThreeRadius.
        /// </summary>
        private static void CircleThreeRadiusToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool circleTool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 3, ToolCircle.CircleType.ThreeRadius, false);
                view.Document.ToolStack.Push(circleTool, true);
            }
        }

        /// <summary>
        /// Runs for the "RectHow1" sub-tool and pushes a RectTool with 2 points and
        /// RectType.Normal.
        /// </summary>
        private static void RectToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // The plain rectangle takes 2 points and the rounded one 3, the extra point
                // presumably setting the corner rounding.
                Tool rectTool = new RectTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strRect"), 2, ToolRectangle.RectType.Normal);
                view.Document.ToolStack.Push(rectTool, true);
            }
        }

        /// <summary>
        /// Runs for the "RectHow2" sub-tool. It uses the same "strRect" name as the plain
        /// rectangle, with a point count of 3 and RectType.Rounded.
        /// </summary>
        private static void RoundedRectToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool rectTool = new RectTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strRect"), 3, ToolRectangle.RectType.Rounded);
                view.Document.ToolStack.Push(rectTool, true);
            }
        }

        /// <summary>
        /// The ellipse handlers copy the circle handlers argument for argument, with EllipseTool
        /// and EllipseType in place of CircleTool and CircleType.
        /// </summary>
        private static void EllipseToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool ellipseTool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 2, ToolEllipse.EllipseType.Ordinary, false);
                view.Document.ToolStack.Push(ellipseTool, true);
            }
        }

        /// <summary>
        /// Runs for the "EllipseHow2" sub-tool: 2 points with EllipseType.Diameter.
        /// </summary>
        private static void EllipseDiameterToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool ellipseTool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 2, ToolEllipse.EllipseType.Diameter, false);
                view.Document.ToolStack.Push(ellipseTool, true);
            }
        }

        /// <summary>
        /// Runs for the "EllipseHow3" sub-tool: 3 points with EllipseType.ThreeRadius.
        /// </summary>
        private static void EllipseThreeRadiusToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool ellipseTool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 3, ToolEllipse.EllipseType.ThreeRadius, false);
                view.Document.ToolStack.Push(ellipseTool, true);
            }
        }

        /// <summary>
        /// Runs for the "ArcHow1" sub-tool. Unlike the circle and ellipse tools, ArcTool takes no
        /// trailing bool argument.
        /// </summary>
        private static void ArcThreePointToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // All three arc variants take 3 points and differ only in ArcType.
                Tool arcTool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.ThreePoint);
                view.Document.ToolStack.Push(arcTool, true);
            }
        }

        /// <summary>
        /// Runs for the "ArcHow2" sub-tool with ArcType.Tangent.
        /// </summary>
        private static void ArcTangentToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool arcTool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.Tangent);
                view.Document.ToolStack.Push(arcTool, true);
            }
        }

        /// <summary>
        /// Runs for the "ArcHow3" sub-tool with ArcType.BulgePoint.
        /// </summary>
        private static void ArcBulgePointToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool arcTool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.BulgePoint);
                view.Document.ToolStack.Push(arcTool, true);
            }
        }

        /// <summary>
        /// Runs for the "PolygonHow1" sub-tool and pushes a PolyTool of PolyType.Closed.
        /// </summary>
        private static void ClosedPolyToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool polyTool = new PolyTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoly"), ToolPolygon.PolyType.Closed);
                view.Document.ToolStack.Push(polyTool, true);
            }
        }

        /// <summary>
        /// Runs for the "PolygonHow2" sub-tool. It uses the same PolyType.Open value as the
        /// line-path handler but builds a PolyTool instead.
        /// </summary>
        private static void OpenPolyToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool polyTool = new PolyTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoly"), ToolPolygon.PolyType.Open);
                view.Document.ToolStack.Push(polyTool, true);
            }
        }

        /// <summary>
        /// Runs for the "PolygonHow3" sub-tool. The parallel polygon tool takes only the document
        /// and the active foil.
        /// </summary>
        private static void PolyParallelToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool polyToolParallel = new PolyToolParallel(view.Document, view.ActiveFoil);
                view.Document.ToolStack.Push(polyToolParallel, true);
            }
        }

        /// <summary>
        /// Runs for the "ImageHow1" sub-tool, using rectangle-style arguments: 2 points and
        /// RectType.Normal.
        /// </summary>
        private static void ImageToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // Other running tools are aborted before the file dialog opens. If the user
                // cancels, GetFileName returns false and no tool is pushed, so the stack is left
                // empty.
                view.Document.ToolStack.AbortAllTools();
                ImageTool imageTool = new ImageTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strImage"), 2, ToolRectangle.RectType.Normal);
                // The tool is pushed only after a file has been chosen.
                if (imageTool.GetFileName())
                {
                    view.Document.ToolStack.Push(imageTool, true);
                }
            }
        }

        /// <summary>
        /// Runs for the "ImageHow2" sub-tool. It follows ImageToolClick step for step, except for
        /// the rounded-rectangle arguments.
        /// </summary>
        private static void RoundedImageToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // Running tools are aborted before the tool is built and before the file is asked
                // for, just as in ImageToolClick.
                view.Document.ToolStack.AbortAllTools();
                // The arguments match RoundedRectToolClick: a point count of 3 and
                // RectType.Rounded.
                ImageTool imageTool = new ImageTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strImage"), 3, ToolRectangle.RectType.Rounded);
                // When GetFileName returns false, the new tool is simply dropped without being
                // pushed.
                if (imageTool.GetFileName())
                {
                    view.Document.ToolStack.Push(imageTool, true);
                }
            }
        }

        /// <summary>
        /// Adds one property page that matches the properties object that raised the event. The
        /// order of the checks matters if one properties class derives from another, because the
        /// first match wins and only one page is added.
        /// </summary>
        private static void OnAddingDialogPages(object sender, AddDialogPagesEventArgs e)
        {
            // The handler is attached to a static event, so it sees every properties object that
            // raises it. A sender that matches none of the five classes gets no page from this
            // handler.
            if (sender is Point2DProperties)
            {
                Point2DPropertyPage point2DPropertyPage = new Point2DPropertyPage();
                // The page is bound to the very object that raised the event. Each branch below
                // does the same with its own page class.
                point2DPropertyPage.SetDataReference(sender as CyDialogData);
                // Every page gets two bitmaps: the resource ending in 16 as TreeImage and the one
                // ending in 32 as ListImage.
                point2DPropertyPage.TreeImage = ResourceHelper.LoadBitmap("imgPoint2DPropertyPage16");
                point2DPropertyPage.ListImage = ResourceHelper.LoadBitmap("imgPoint2DPropertyPage32");
                // The page is appended to the dialog's existing page nodes, after any pages that
                // other handlers have already added.
                e.PageDialog.PageContainer.PageNodes.Add(point2DPropertyPage);
            }
            else if (sender is Line2DProperties)
            {
                Line2DPropertyPage line2DPropertyPage = new Line2DPropertyPage();
                line2DPropertyPage.SetDataReference(sender as CyDialogData);
                line2DPropertyPage.TreeImage = ResourceHelper.LoadBitmap("imgLine2DPropertyPage16");
                line2DPropertyPage.ListImage = ResourceHelper.LoadBitmap("imgLine2DPropertyPage32");
                e.PageDialog.PageContainer.PageNodes.Add(line2DPropertyPage);
            }
            else if (sender is Image2DProperties)
            {
                Image2DPropertyPage image2DPropertyPage = new Image2DPropertyPage();
                image2DPropertyPage.SetDataReference(sender as CyDialogData);
                image2DPropertyPage.TreeImage = ResourceHelper.LoadBitmap("imgImage2DPropertyPage16");
                image2DPropertyPage.ListImage = ResourceHelper.LoadBitmap("imgImage2DPropertyPage32");
                e.PageDialog.PageContainer.PageNodes.Add(image2DPropertyPage);
            }
            else if (sender is Filled2DProperties)
            {
                // Serves the circle, rectangle, ellipse, arc and polygon registrations, which all
                // use this class with different Filled2DType tags.
                Filled2DPropertyPage filled2DPropertyPage = new Filled2DPropertyPage();
                filled2DPropertyPage.SetDataReference(sender as CyDialogData);
                filled2DPropertyPage.TreeImage = ResourceHelper.LoadBitmap("imgFill2DPropertyPage16");
                filled2DPropertyPage.ListImage = ResourceHelper.LoadBitmap("imgFill2DPropertyPage32");
                e.PageDialog.PageContainer.PageNodes.Add(filled2DPropertyPage);
            }
            else if (sender is SymbolProperties)
            {
                SymbolPropertiesPage symbolPropertiesPage = new SymbolPropertiesPage();
                symbolPropertiesPage.SetDataReference(sender as CyDialogData);
                symbolPropertiesPage.TreeImage = ResourceHelper.LoadBitmap("imgSymbolPropertiesPage16");
                symbolPropertiesPage.ListImage = ResourceHelper.LoadBitmap("imgSymbolPropertiesPage32");
                e.PageDialog.PageContainer.PageNodes.Add(symbolPropertiesPage);
            }
        }

        /// <summary>
        /// The copy-parallel handler takes a selected object only from the edit context menu, not
        /// from a shortcut. Initialize gives this tool no shortcut.
        /// </summary>
        private static void CopyParallelToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // The item stays null unless the context-menu condition below fills it.
                BaseObject item = null;
                // The current selection is only used when called from the edit context menu with
                // exactly one selected object. A toolbar click always starts interactive picking.
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    // The "as" cast gives null when the selected item is not a BaseObject, and
                    // that case then falls back to the chooser below.
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                // The tool is built even when no object is known yet. In that case it gets null
                // and waits under the chooser pushed below.
                ToolCopyParallel toolCopyParallel = new ToolCopyParallel(view.Document, view.ActiveFoil, item);
                // Unlike the trim, split and contour handlers, this push always passes false, even
                // when an object was taken from the context menu.
                view.Document.ToolStack.Push(toolCopyParallel, false);
                // With a preselected object, nothing more happens here: no chooser is pushed and
                // the tool stays on the stack.
                if (item == null)
                {
                    // The chooser's detection filter takes the same types as the edit tool's
                    // TypeFilter set up in Initialize, so only objects the tool can process can be
                    // picked.
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
                    // The chooser's types come from the same array that filled the toolbar entry's
                    // TypeFilter in Initialize.
                    Type[] supportedObjectTypes = ToolCopyParallel.SupportedObjectTypes;
                    for (int i = 0; i < supportedObjectTypes.Length; i++)
                    {
                        Type type = supportedObjectTypes[i];
                        toolChooseObject.DetectionArgs.IncludeTypes.Add(type);
                    }
                    // The chooser is pushed with true and ends up above the copy-parallel tool.
                    // The return that follows ends the handler.
                    view.Document.ToolStack.Push(toolChooseObject, true);
                    return;
                }
            }
        }

        /// <summary>
        /// The trim handler accepts a selected object from two sources: the edit context menu and
        /// the T shortcut that Initialize registers.
        /// </summary>
        private static void TrimLinesToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                BaseObject item = null;
                // An object is taken from the selection only when the call comes from the edit
                // context menu or a registered shortcut, and exactly one object is selected. With
                // zero or several selected, the user picks one interactively.
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                else if (toolId == ViewMapGeo.RegisteredShortcutMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                // The tool gets either the one selected object or null. A selected item that is
                // not a BaseObject also arrives here as null.
                ToolTrimLines toolTrimLine = new ToolTrimLines(view.Document, view.ActiveFoil, item);
                // Pushing with "item != null" gives the second argument true only when the tool
                // already has its object from the selection.
                view.Document.ToolStack.Push(toolTrimLine, item != null);
                // With a null item, the trim tool has just been pushed with false, and a chooser
                // is stacked above it.
                if (item == null)
                {
                    // No object was picked up, so a chooser limited to the tool's supported types
                    // is stacked on top of the trim tool.
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
                    // The chooser accepts only the types in ToolTrimLines.SupportedObjectTypes,
                    // the same array used for the trim entry's filter.
                    Type[] supportedObjectTypes = ToolTrimLines.SupportedObjectTypes;
                    for (int i = 0; i < supportedObjectTypes.Length; i++)
                    {
                        Type type = supportedObjectTypes[i];
                        toolChooseObject.DetectionArgs.IncludeTypes.Add(type);
                    }
                    view.Document.ToolStack.Push(toolChooseObject, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Same flow as TrimLinesToolClick. Its shortcut is Z, which Initialize registers for this
        /// entry.
        /// </summary>
        private static void TrimTwoLinesToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                BaseObject item = null;
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                else if (toolId == ViewMapGeo.RegisteredShortcutMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                // The tool gets the one selected object, or null when zero or several objects are
                // selected or the call came from a toolbar click.
                ToolTrimTwoLines toolTrimTwoLine = new ToolTrimTwoLines(view.Document, view.ActiveFoil, item);
                view.Document.ToolStack.Push(toolTrimTwoLine, item != null);
                if (item == null)
                {
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
                    // The chooser is limited to the types ToolTrimTwoLines supports, matching this
                    // entry's TypeFilter.
                    Type[] supportedObjectTypes = ToolTrimTwoLines.SupportedObjectTypes;
                    for (int i = 0; i < supportedObjectTypes.Length; i++)
                    {
                        Type type = supportedObjectTypes[i];
                        toolChooseObject.DetectionArgs.IncludeTypes.Add(type);
                    }
                    view.Document.ToolStack.Push(toolChooseObject, true);
                    return;
                }
            }
        }

        /// <summary>
        /// The split handler checks only the context-menu id. Any other id, including a toolbar
        /// click, leads to interactive picking.
        /// </summary>
        private static void SplitLinesToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                BaseObject item = null;
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                // The split tool is given the selected object or null.
                ToolSplitLines toolSplitLine = new ToolSplitLines(view.Document, view.ActiveFoil, item);
                // The tool is pushed before any chooser, so the chooser sits above it and is
                // handled first. The chosen object then goes to the tool underneath.
                view.Document.ToolStack.Push(toolSplitLine, item != null);
                if (item == null)
                {
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
                    // The chooser is limited to ToolSplitLines.SupportedObjectTypes.
                    Type[] supportedObjectTypes = ToolSplitLines.SupportedObjectTypes;
                    for (int i = 0; i < supportedObjectTypes.Length; i++)
                    {
                        Type type = supportedObjectTypes[i];
                        toolChooseObject.DetectionArgs.IncludeTypes.Add(type);
                    }
                    view.Document.ToolStack.Push(toolChooseObject, true);
                    return;
                }
            }
        }

        /// <summary>
        /// The contour handler reads the selection only for the context-menu id. It is the only
        /// edit handler that completes the operation inside the click itself.
        /// </summary>
        private static void CreateContourToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                BaseObject item = null;
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                // The contour tool is built before the choice between finishing at once and
                // waiting for a chooser.
                ToolCreateContour toolCreateContour = new ToolCreateContour(view.Document, view.ActiveFoil, item);
                // The second argument is true only when an object is already known. Without one,
                // the tool waits under a chooser that is pushed next.
                view.Document.ToolStack.Push(toolCreateContour, item != null);
                if (item == null)
                {
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
                    // The chooser's detection types come from
                    // ToolCreateContour.SupportedObjectTypes.
                    Type[] supportedObjectTypes = ToolCreateContour.SupportedObjectTypes;
                    for (int i = 0; i < supportedObjectTypes.Length; i++)
                    {
                        Type type = supportedObjectTypes[i];
                        toolChooseObject.DetectionArgs.IncludeTypes.Add(type);
                    }
                    view.Document.ToolStack.Push(toolChooseObject, true);
                    return;
                }
                // With a preselected object the contour is built at once and the tool is popped as
                // completed, so it never waits for input; without one the early return leaves it
                // on the stack until an object is chosen.
                toolCreateContour.SaveNewObject();
                // Pop comes right after Push and SaveNewObject on this path, so it removes the
                // contour tool pushed a few lines above.
                view.Document.ToolStack.Pop(Tool.Result.Completed);
            }
        }

        /// <summary>
        /// The list is static and cleared first, so a repeated call rebuilds it and the indices
        /// begin again at 0. Each index is the position Add returns, so the order of these calls
        /// sets the index values. For example, the category bitmap gets 0 and Point1 gets 1.
        /// </summary>
        private static void InitializeImageList()
        {
            // Magenta pixels in the bitmaps show as transparent. The same color is passed to each
            // Add as the mask color.
            Graphics2D.imageList.TransparentColor = Color.Magenta;
            // Without Clear, a second call would append another 33 bitmaps and shift every index
            // by 33. With it, a repeated call gives back the same index values.
            Graphics2D.imageList.Images.Clear();
            // Each Add passes the list's own TransparentColor, which was set to magenta just
            // above, so every bitmap uses the same mask.
            Graphics2D.categoryImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Graphics2D.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.point1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Point1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.pointHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("PointHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.line1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Line1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.lineHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("LineHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.lineHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("LineHow2.bmp"), Graphics2D.imageList.TransparentColor);
            // The arc bitmaps come straight after the line ones, at positions 6 to 9, although
            // Initialize builds the arc entry after the ellipse. Index order does not depend on
            // the order in which tool entries are built.
            Graphics2D.arc1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Arc1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.arcHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("ArcHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.arcHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("ArcHow2.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.arcHow3ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("ArcHow3.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.circle1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Circle1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.circleHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("CircleHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.circleHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("CircleHow2.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.circleHow3ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("CircleHow3.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.polygon1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Polygon1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.polygonHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("PolygonHow1.bmp"), Graphics2D.imageList.TransparentColor);
            // PolygonHow2.bmp lands at position 16. Both the open-polygon and the line-path
            // sub-tools point there.
            Graphics2D.polygonHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("PolygonHow2.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.polygonHow3ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("PolygonHow3.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.rect1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Rect1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.rectHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("RectHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.rectHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("RectHow2.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.ellipse1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Ellipse1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.ellipseHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("EllipseHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.ellipseHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("EllipseHow2.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.ellipseHow3ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("EllipseHow3.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.image1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Image1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.imageHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("ImageHow1.bmp"), Graphics2D.imageList.TransparentColor);
            // The last shape bitmap takes position 27, so the edit-tool bitmaps below start at 28.
            Graphics2D.imageHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("ImageHow2.bmp"), Graphics2D.imageList.TransparentColor);
            // The edit tool bitmaps are loaded by resource name without the ".bmp" suffix, unlike
            // the bitmaps above.
            Graphics2D.copyParallelImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolCopyParallel"), Graphics2D.imageList.TransparentColor);
            // The trim bitmap takes position 29, after the copy-parallel bitmap at 28.
            Graphics2D.trimLinesImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolTrimLines"), Graphics2D.imageList.TransparentColor);
            Graphics2D.trimTwoLinesImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolTrimTwoLines"), Graphics2D.imageList.TransparentColor);
            Graphics2D.splitLinesImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolSplitLines"), Graphics2D.imageList.TransparentColor);
            // The contour bitmap is the last one added, at position 32, which leaves 33 images in
            // the list.
            Graphics2D.createContourImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolCreateContour"), Graphics2D.imageList.TransparentColor);
        }
    }
}
