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
    public class Graphics2D : IPlugIn
    {
        private static readonly ImageList imageList = new ImageList();

        private static int categoryImageIndex;

        private static int point1ImageIndex;

        private static int pointHow1ImageIndex;

        private static int line1ImageIndex;

        private static int lineHow1ImageIndex;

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

        private static int polygonHow2ImageIndex;

        private static int polygonHow3ImageIndex;

        private static int rect1ImageIndex;

        private static int rectHow1ImageIndex;

        private static int rectHow2ImageIndex;

        private static int ellipse1ImageIndex;

        private static int ellipseHow1ImageIndex;

        private static int ellipseHow2ImageIndex;

        private static int ellipseHow3ImageIndex;

        private static int image1ImageIndex;

        private static int imageHow1ImageIndex;

        private static int imageHow2ImageIndex;

        private static int copyParallelImageIndex;

        private static int trimLinesImageIndex;

        private static int trimTwoLinesImageIndex;

        private static int splitLinesImageIndex;

        private static int createContourImageIndex;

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
            this.name = ResourceHelper.GetString("PlugInName");
            this.description = ResourceHelper.GetString("PlugInDescription");
            this.author = ResourceHelper.GetString("PlugInAuthor");
            this.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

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

        public void Initialize(IPlugInHost plugInHost)
        {
            // The image list must be filled first, because every ToolImageIndex below reads an
            // index field that InitializeImageList sets.
            Graphics2D.InitializeImageList();
            CategoryToolsData categoryToolsDatum = new CategoryToolsData(ResourceHelper.GetGuid("Graphics2D"))
            {
                CategoryPlugIn = this,
                CategoryAndToolsImageList = Graphics2D.imageList,
                CategoryImageIndex = Graphics2D.categoryImageIndex,
                CategoryName = ResourceHelper.GetString("CategoryName")
            };
            categoryToolsDatum.CategoryToolTipText = categoryToolsDatum.CategoryName;
            categoryToolsDatum.CategoryTools = new ToolsDataList();
            ToolsData toolsDatum = new ToolsData(ResourceHelper.GetGuid("Point1"))
            {
                ToolName = ResourceHelper.GetString("Point1")
            };
            toolsDatum.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum.ToolImageIndex = Graphics2D.point1ImageIndex;
            toolsDatum.ToolTipText = toolsDatum.ToolName;
            toolsDatum.SubOrHowTools = new ToolsDataList();
            categoryToolsDatum.CategoryTools.Add(toolsDatum);
            ToolsData toolsDatum1 = new ToolsData(ResourceHelper.GetGuid("PointHow1"));
            toolsDatum1.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum1.ToolName = ResourceHelper.GetString("PointHow1");
            toolsDatum1.ToolTipText = toolsDatum1.ToolName;
            toolsDatum1.ToolImageIndex = Graphics2D.pointHow1ImageIndex;
            toolsDatum1.ToolClickHandler = new ToolClickEventHandler(Graphics2D.PointToolClick);
            toolsDatum.AttachToBaseObjectType(typeof(BasePoint), 0);
            toolsDatum.SubOrHowTools.Add(toolsDatum1);
            Point2DProperties point2DProperty = new Point2DProperties(typeof(BasePoint), 0);
            plugInHost.RegisterBasePropertiesObject(point2DProperty);
            ToolsData toolsDatum2 = new ToolsData(ResourceHelper.GetGuid("Line1"))
            {
                ToolName = ResourceHelper.GetString("Line1")
            };
            toolsDatum2.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum2.ToolImageIndex = Graphics2D.line1ImageIndex;
            toolsDatum2.ToolTipText = toolsDatum2.ToolName;
            toolsDatum2.SubOrHowTools = new ToolsDataList();
            toolsDatum2.AttachToBaseObjectType(typeof(BaseLine), 0);
            categoryToolsDatum.CategoryTools.Add(toolsDatum2);
            ToolsData toolsDatum3 = new ToolsData(ResourceHelper.GetGuid("LineHow1"));
            toolsDatum3.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum3.ToolName = ResourceHelper.GetString("LineHow1");
            toolsDatum3.ToolTipText = toolsDatum3.ToolName;
            toolsDatum3.ToolImageIndex = Graphics2D.lineHow1ImageIndex;
            toolsDatum3.ToolClickHandler = new ToolClickEventHandler(Graphics2D.LineToolClick);
            toolsDatum2.SubOrHowTools.Add(toolsDatum3);
            ToolsData toolsDatum4 = new ToolsData(ResourceHelper.GetGuid("LineHow3"));
            toolsDatum4.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum4.ToolName = ResourceHelper.GetString("LineHow3");
            toolsDatum4.ToolTipText = toolsDatum4.ToolName;
            // The line-path tool reuses the open-polygon icon, and no separate bitmap is loaded
            // for it.
            toolsDatum4.ToolImageIndex = Graphics2D.polygonHow2ImageIndex;
            toolsDatum4.ToolClickHandler = new ToolClickEventHandler(Graphics2D.LinePathToolClick);
            toolsDatum2.SubOrHowTools.Add(toolsDatum4);
            ToolsData toolsDatum5 = new ToolsData(ResourceHelper.GetGuid("LineHow2"));
            toolsDatum5.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum5.ToolName = ResourceHelper.GetString("LineHow2");
            toolsDatum5.ToolTipText = toolsDatum5.ToolName;
            toolsDatum5.ToolImageIndex = Graphics2D.lineHow2ImageIndex;
            toolsDatum5.ToolClickHandler = new ToolClickEventHandler(Graphics2D.LineParallelToolClick);
            toolsDatum2.SubOrHowTools.Add(toolsDatum5);
            Line2DProperties line2DProperty = new Line2DProperties(typeof(BaseLine), 0);
            plugInHost.RegisterBasePropertiesObject(line2DProperty);
            // Line paths share the line property page through a second registration keyed on
            // BaseLinePath.
            Line2DProperties line2DProperty1 = new Line2DProperties(typeof(BaseLinePath), 0);
            plugInHost.RegisterBasePropertiesObject(line2DProperty1);
            // Runs after both Line2DProperties registrations, next to the other line setup.
            LineProperties.LoadUserTypes();
            ToolsData toolsDatum6 = new ToolsData(ResourceHelper.GetGuid("Circle1"))
            {
                ToolName = ResourceHelper.GetString("Circle1")
            };
            toolsDatum6.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum6.ToolImageIndex = Graphics2D.circle1ImageIndex;
            toolsDatum6.ToolTipText = toolsDatum6.ToolName;
            toolsDatum6.SubOrHowTools = new ToolsDataList();
            toolsDatum6.AttachToBaseObjectType(typeof(BaseCircle), 0);
            categoryToolsDatum.CategoryTools.Add(toolsDatum6);
            ToolsData toolsDatum7 = new ToolsData(ResourceHelper.GetGuid("CircleHow1"));
            toolsDatum7.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum7.ToolName = ResourceHelper.GetString("CircleHow1");
            toolsDatum7.ToolTipText = toolsDatum7.ToolName;
            toolsDatum7.ToolImageIndex = Graphics2D.circleHow1ImageIndex;
            toolsDatum7.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CircleToolClick);
            toolsDatum6.SubOrHowTools.Add(toolsDatum7);
            toolsDatum7 = new ToolsData(ResourceHelper.GetGuid("CircleHow2"));
            toolsDatum7.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum7.ToolName = ResourceHelper.GetString("CircleHow2");
            toolsDatum7.ToolTipText = toolsDatum7.ToolName;
            toolsDatum7.ToolImageIndex = Graphics2D.circleHow2ImageIndex;
            toolsDatum7.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CircleDiameterToolClick);
            toolsDatum6.SubOrHowTools.Add(toolsDatum7);
            toolsDatum7 = new ToolsData(ResourceHelper.GetGuid("CircleHow3"));
            toolsDatum7.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum7.ToolName = ResourceHelper.GetString("CircleHow3");
            toolsDatum7.ToolTipText = toolsDatum7.ToolName;
            toolsDatum7.ToolImageIndex = Graphics2D.circleHow3ImageIndex;
            toolsDatum7.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CircleThreeRadiusToolClick);
            toolsDatum6.SubOrHowTools.Add(toolsDatum7);
            Filled2DProperties filled2DProperty = new Filled2DProperties(typeof(BaseCircle), 0, Filled2DType.Circle);
            plugInHost.RegisterBasePropertiesObject(filled2DProperty);
            ToolsData toolsDatum8 = new ToolsData(ResourceHelper.GetGuid("Rect1"))
            {
                ToolName = ResourceHelper.GetString("Rect1")
            };
            toolsDatum8.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum8.ToolImageIndex = Graphics2D.rect1ImageIndex;
            toolsDatum8.ToolTipText = toolsDatum8.ToolName;
            toolsDatum8.SubOrHowTools = new ToolsDataList();
            toolsDatum8.AttachToBaseObjectType(typeof(BaseRect), 0);
            categoryToolsDatum.CategoryTools.Add(toolsDatum8);
            ToolsData toolsDatum9 = new ToolsData(ResourceHelper.GetGuid("RectHow1"));
            toolsDatum9.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum9.ToolName = ResourceHelper.GetString("RectHow1");
            toolsDatum9.ToolTipText = toolsDatum9.ToolName;
            toolsDatum9.ToolImageIndex = Graphics2D.rectHow1ImageIndex;
            toolsDatum9.ToolClickHandler = new ToolClickEventHandler(Graphics2D.RectToolClick);
            toolsDatum8.SubOrHowTools.Add(toolsDatum9);
            toolsDatum9 = new ToolsData(ResourceHelper.GetGuid("RectHow2"));
            toolsDatum9.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum9.ToolName = ResourceHelper.GetString("RectHow2");
            toolsDatum9.ToolTipText = toolsDatum9.ToolName;
            toolsDatum9.ToolImageIndex = Graphics2D.rectHow2ImageIndex;
            toolsDatum9.ToolClickHandler = new ToolClickEventHandler(Graphics2D.RoundedRectToolClick);
            toolsDatum8.SubOrHowTools.Add(toolsDatum9);
            Filled2DProperties filled2DProperty1 = new Filled2DProperties(typeof(BaseRect), 0, Filled2DType.Rect);
            plugInHost.RegisterBasePropertiesObject(filled2DProperty1);
            ToolsData toolsDatum10 = new ToolsData(ResourceHelper.GetGuid("Ellipse1"))
            {
                ToolName = ResourceHelper.GetString("Ellipse1")
            };
            toolsDatum10.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum10.ToolImageIndex = Graphics2D.ellipse1ImageIndex;
            toolsDatum10.ToolTipText = toolsDatum10.ToolName;
            toolsDatum10.SubOrHowTools = new ToolsDataList();
            toolsDatum10.AttachToBaseObjectType(typeof(BaseEllipse), 0);
            categoryToolsDatum.CategoryTools.Add(toolsDatum10);
            ToolsData toolsDatum11 = new ToolsData(ResourceHelper.GetGuid("EllipseHow1"));
            toolsDatum11.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum11.ToolName = ResourceHelper.GetString("EllipseHow1");
            toolsDatum11.ToolTipText = toolsDatum11.ToolName;
            toolsDatum11.ToolImageIndex = Graphics2D.ellipseHow1ImageIndex;
            toolsDatum11.ToolClickHandler = new ToolClickEventHandler(Graphics2D.EllipseToolClick);
            toolsDatum10.SubOrHowTools.Add(toolsDatum11);
            toolsDatum11 = new ToolsData(ResourceHelper.GetGuid("EllipseHow2"));
            toolsDatum11.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum11.ToolName = ResourceHelper.GetString("EllipseHow2");
            toolsDatum11.ToolTipText = toolsDatum11.ToolName;
            toolsDatum11.ToolImageIndex = Graphics2D.ellipseHow2ImageIndex;
            toolsDatum11.ToolClickHandler = new ToolClickEventHandler(Graphics2D.EllipseDiameterToolClick);
            toolsDatum10.SubOrHowTools.Add(toolsDatum11);
            toolsDatum11 = new ToolsData(ResourceHelper.GetGuid("EllipseHow3"));
            toolsDatum11.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum11.ToolName = ResourceHelper.GetString("EllipseHow3");
            toolsDatum11.ToolTipText = toolsDatum11.ToolName;
            toolsDatum11.ToolImageIndex = Graphics2D.ellipseHow3ImageIndex;
            toolsDatum11.ToolClickHandler = new ToolClickEventHandler(Graphics2D.EllipseThreeRadiusToolClick);
            toolsDatum10.SubOrHowTools.Add(toolsDatum11);
            Filled2DProperties filled2DProperty2 = new Filled2DProperties(typeof(BaseEllipse), 0, Filled2DType.Ellipse);
            plugInHost.RegisterBasePropertiesObject(filled2DProperty2);
            ToolsData toolsDatum12 = new ToolsData(ResourceHelper.GetGuid("Arc1"));
            toolsDatum12.ToolName = ResourceHelper.GetString("Arc1");
            toolsDatum12.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum12.ToolImageIndex = Graphics2D.arc1ImageIndex;
            toolsDatum12.ToolTipText = toolsDatum12.ToolName;
            toolsDatum12.SubOrHowTools = new ToolsDataList();
            toolsDatum12.AttachToBaseObjectType(typeof(BaseArc), 0);
            categoryToolsDatum.CategoryTools.Add(toolsDatum12);
            ToolsData toolsDatum13 = new ToolsData(ResourceHelper.GetGuid("ArcHow1"));
            toolsDatum13.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum13.ToolName = ResourceHelper.GetString("ArcHow1");
            toolsDatum13.ToolTipText = toolsDatum13.ToolName;
            toolsDatum13.ToolImageIndex = Graphics2D.arcHow1ImageIndex;
            toolsDatum13.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ArcThreePointToolClick);
            toolsDatum12.SubOrHowTools.Add(toolsDatum13);
            toolsDatum13 = new ToolsData(ResourceHelper.GetGuid("ArcHow2"));
            toolsDatum13.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum13.ToolName = ResourceHelper.GetString("ArcHow2");
            toolsDatum13.ToolTipText = toolsDatum13.ToolName;
            toolsDatum13.ToolImageIndex = Graphics2D.arcHow2ImageIndex;
            toolsDatum13.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ArcTangentToolClick);
            toolsDatum12.SubOrHowTools.Add(toolsDatum13);
            toolsDatum13 = new ToolsData(ResourceHelper.GetGuid("ArcHow3"));
            toolsDatum13.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum13.ToolName = ResourceHelper.GetString("ArcHow3");
            toolsDatum13.ToolTipText = toolsDatum13.ToolName;
            toolsDatum13.ToolImageIndex = Graphics2D.arcHow3ImageIndex;
            toolsDatum13.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ArcBulgePointToolClick);
            toolsDatum12.SubOrHowTools.Add(toolsDatum13);
            Filled2DProperties filled2DProperty3 = new Filled2DProperties(typeof(BaseArc), 0, Filled2DType.Arc);
            plugInHost.RegisterBasePropertiesObject(filled2DProperty3);
            ToolsData toolsDatum14 = new ToolsData(ResourceHelper.GetGuid("Polygon1"));
            toolsDatum14.ToolName = ResourceHelper.GetString("Polygon1");
            toolsDatum14.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum14.ToolImageIndex = Graphics2D.polygon1ImageIndex;
            toolsDatum14.ToolTipText = toolsDatum14.ToolName;
            toolsDatum14.SubOrHowTools = new ToolsDataList();
            toolsDatum14.AttachToBaseObjectType(typeof(BasePoly), 0);
            categoryToolsDatum.CategoryTools.Add(toolsDatum14);
            ToolsData toolsDatum15 = new ToolsData(ResourceHelper.GetGuid("PolygonHow1"));
            toolsDatum15.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum15.ToolName = ResourceHelper.GetString("PolygonHow1");
            toolsDatum15.ToolTipText = toolsDatum15.ToolName;
            toolsDatum15.ToolImageIndex = Graphics2D.polygonHow1ImageIndex;
            toolsDatum15.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ClosedPolyToolClick);
            toolsDatum14.SubOrHowTools.Add(toolsDatum15);
            toolsDatum15 = new ToolsData(ResourceHelper.GetGuid("PolygonHow2"));
            toolsDatum15.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum15.ToolName = ResourceHelper.GetString("PolygonHow2");
            toolsDatum15.ToolTipText = toolsDatum15.ToolName;
            toolsDatum15.ToolImageIndex = Graphics2D.polygonHow2ImageIndex;
            toolsDatum15.ToolClickHandler = new ToolClickEventHandler(Graphics2D.OpenPolyToolClick);
            toolsDatum14.SubOrHowTools.Add(toolsDatum15);
            toolsDatum15 = new ToolsData(ResourceHelper.GetGuid("PolygonHow3"));
            toolsDatum15.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum15.ToolName = ResourceHelper.GetString("PolygonHow3");
            toolsDatum15.ToolTipText = toolsDatum15.ToolName;
            toolsDatum15.ToolImageIndex = Graphics2D.polygonHow3ImageIndex;
            toolsDatum15.ToolClickHandler = new ToolClickEventHandler(Graphics2D.PolyParallelToolClick);
            toolsDatum14.SubOrHowTools.Add(toolsDatum15);
            Filled2DProperties filled2DProperty4 = new Filled2DProperties(typeof(BasePoly), 0, Filled2DType.Poly);
            plugInHost.RegisterBasePropertiesObject(filled2DProperty4);
            ToolsData toolsDatum16 = new ToolsData(ResourceHelper.GetGuid("Image1"));
            toolsDatum16.ToolName = ResourceHelper.GetString("Image1");
            toolsDatum16.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum16.ToolImageIndex = Graphics2D.image1ImageIndex;
            toolsDatum16.ToolTipText = toolsDatum16.ToolName;
            toolsDatum16.SubOrHowTools = new ToolsDataList();
            toolsDatum16.AttachToBaseObjectType(typeof(BaseImage), 0);
            categoryToolsDatum.CategoryTools.Add(toolsDatum16);
            ToolsData toolsDatum17 = new ToolsData(ResourceHelper.GetGuid("ImageHow1"));
            toolsDatum17.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum17.ToolName = ResourceHelper.GetString("ImageHow1");
            toolsDatum17.ToolTipText = toolsDatum17.ToolName;
            toolsDatum17.ToolImageIndex = Graphics2D.imageHow1ImageIndex;
            toolsDatum17.ToolClickHandler = new ToolClickEventHandler(Graphics2D.ImageToolClick);
            toolsDatum16.SubOrHowTools.Add(toolsDatum17);
            toolsDatum17 = new ToolsData(ResourceHelper.GetGuid("ImageHow2"));
            toolsDatum17.ToolType = ToolsData.TypeOfTool.Button;
            toolsDatum17.ToolName = ResourceHelper.GetString("ImageHow2");
            toolsDatum17.ToolTipText = toolsDatum17.ToolName;
            toolsDatum17.ToolImageIndex = Graphics2D.imageHow2ImageIndex;
            toolsDatum17.ToolClickHandler = new ToolClickEventHandler(Graphics2D.RoundedImageToolClick);
            toolsDatum16.SubOrHowTools.Add(toolsDatum17);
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
            Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(PolyTool), ResourceHelper.GetString("strToolPolyDescription"));
            string str = ResourceHelper.GetString("strEditTools");
            EditToolsData editToolsDatum = new EditToolsData(ResourceHelper.GetGuid("ToolCopyParallel"));
            editToolsDatum.ToolType = ToolsData.TypeOfTool.Button;
            editToolsDatum.ToolName = ResourceHelper.GetString("strToolCopyParallel");
            editToolsDatum.ToolTipText = editToolsDatum.ToolName;
            editToolsDatum.ToolImageIndex = Graphics2D.copyParallelImageIndex;
            editToolsDatum.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CopyParallelToolClick);
            // All edit tools share the "strEditTools" group name and category icon, and go into
            // the Arrange group of the Edit ribbon tab.
            plugInHost.ModificationToolbarAddTool(str, Graphics2D.categoryImageIndex, Graphics2D.imageList, editToolsDatum, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            EditToolsData editToolsDatum1 = new EditToolsData(ResourceHelper.GetGuid("ToolTrimLines"));
            editToolsDatum1.ToolType = ToolsData.TypeOfTool.Button;
            editToolsDatum1.ToolName = ResourceHelper.GetString("strToolTrimLines");
            editToolsDatum1.ToolTipText = editToolsDatum1.ToolName;
            editToolsDatum1.ToolImageIndex = Graphics2D.trimLinesImageIndex;
            // Trimming is limited to 2D views. Split, contour and parallel copy set no such flag.
            editToolsDatum1.SupportView2DOnly = true;
            editToolsDatum1.ToolClickHandler = new ToolClickEventHandler(Graphics2D.TrimLinesToolClick);
            plugInHost.ModificationToolbarAddTool(str, Graphics2D.categoryImageIndex, Graphics2D.imageList, editToolsDatum1, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            EditToolsData editToolsDatum2 = new EditToolsData(ResourceHelper.GetGuid("ToolTrimTwoLines"));
            editToolsDatum2.ToolType = ToolsData.TypeOfTool.Button;
            editToolsDatum2.ToolName = ResourceHelper.GetString("strToolTrimTwoLines");
            editToolsDatum2.ToolTipText = editToolsDatum2.ToolName;
            editToolsDatum2.ToolImageIndex = Graphics2D.trimTwoLinesImageIndex;
            editToolsDatum2.SupportView2DOnly = true;
            editToolsDatum2.ToolClickHandler = new ToolClickEventHandler(Graphics2D.TrimTwoLinesToolClick);
            plugInHost.ModificationToolbarAddTool(str, Graphics2D.categoryImageIndex, Graphics2D.imageList, editToolsDatum2, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            EditToolsData editToolsDatum3 = new EditToolsData(ResourceHelper.GetGuid("ToolSplitLines"));
            editToolsDatum3.ToolType = ToolsData.TypeOfTool.Button;
            editToolsDatum3.ToolName = ResourceHelper.GetString("strToolSplitLines");
            editToolsDatum3.ToolTipText = editToolsDatum3.ToolName;
            editToolsDatum3.ToolImageIndex = Graphics2D.splitLinesImageIndex;
            editToolsDatum3.ToolClickHandler = new ToolClickEventHandler(Graphics2D.SplitLinesToolClick);
            plugInHost.ModificationToolbarAddTool(str, Graphics2D.categoryImageIndex, Graphics2D.imageList, editToolsDatum3, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            EditToolsData editToolsDatum4 = new EditToolsData(ResourceHelper.GetGuid("ToolCreateContour"));
            editToolsDatum4.ToolType = ToolsData.TypeOfTool.Button;
            editToolsDatum4.ToolName = ResourceHelper.GetString("strToolCreateContour");
            editToolsDatum4.ToolTipText = editToolsDatum4.ToolName;
            editToolsDatum4.ToolImageIndex = Graphics2D.createContourImageIndex;
            editToolsDatum4.ToolClickHandler = new ToolClickEventHandler(Graphics2D.CreateContourToolClick);
            plugInHost.ModificationToolbarAddTool(str, Graphics2D.categoryImageIndex, Graphics2D.imageList, editToolsDatum4, ApplicationRibbonTabs.Edit, EditRibbonGroups.Arrange.ToString());
            // Each edit tool's type filter is filled from its SupportedObjectTypes before the tool
            // is registered with the application. Registering first could expose an empty filter.
            Type[] supportedObjectTypes = ToolCopyParallel.SupportedObjectTypes;
            for (int i = 0; i < supportedObjectTypes.Length; i++)
            {
                Type type = supportedObjectTypes[i];
                editToolsDatum.TypeFilter.IncludeTypes.Add(type);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(editToolsDatum);
            Type[] typeArray = ToolTrimLines.SupportedObjectTypes;
            for (int j = 0; j < typeArray.Length; j++)
            {
                Type type1 = typeArray[j];
                editToolsDatum1.TypeFilter.IncludeTypes.Add(type1);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(editToolsDatum1);
            // T opens the trim tool through the view's shortcut table. TrimLinesToolClick then
            // takes a single selected object when called with RegisteredShortcutMenuID.
            ViewMapGeo.RegisteredShortcuts.Add(System.Windows.Forms.Keys.T, editToolsDatum1);
            Type[] supportedObjectTypes1 = ToolTrimTwoLines.SupportedObjectTypes;
            for (int k = 0; k < supportedObjectTypes1.Length; k++)
            {
                Type type2 = supportedObjectTypes1[k];
                editToolsDatum2.TypeFilter.IncludeTypes.Add(type2);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(editToolsDatum2);
            // Z opens the trim-two-lines tool. Adding the same key twice to RegisteredShortcuts
            // may throw if it is a dictionary, so Initialize must run only once per process.
            ViewMapGeo.RegisteredShortcuts.Add(System.Windows.Forms.Keys.Z, editToolsDatum2);
            Type[] typeArray1 = ToolSplitLines.SupportedObjectTypes;
            for (int l = 0; l < typeArray1.Length; l++)
            {
                Type type3 = typeArray1[l];
                editToolsDatum3.TypeFilter.IncludeTypes.Add(type3);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(editToolsDatum3);
            Type[] supportedObjectTypes2 = ToolCreateContour.SupportedObjectTypes;
            for (int m = 0; m < supportedObjectTypes2.Length; m++)
            {
                Type type4 = supportedObjectTypes2[m];
                editToolsDatum4.TypeFilter.IncludeTypes.Add(type4);
            }
            Brivelin.CyCore.Application.RegisterEditToolsData(editToolsDatum4);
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
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool pointTool = new PointTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoint"));
                view.Document.ToolStack.Push(pointTool, true);
            }
        }

        private static void LineToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool lineTool = new LineTool(view.Document, view.ActiveFoil);
                view.Document.ToolStack.Push(lineTool, true);
            }
        }

        private static void LineParallelToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool lineToolParallel = new LineToolParallel(view.Document, view.ActiveFoil);
                view.Document.ToolStack.Push(lineToolParallel, true);
            }
        }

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

        private static void CircleDiameterToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool circleTool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 2, ToolCircle.CircleType.Diameter, false);
                view.Document.ToolStack.Push(circleTool, true);
            }
        }

        private static void CircleThreeRadiusToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool circleTool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 3, ToolCircle.CircleType.ThreeRadius, false);
                view.Document.ToolStack.Push(circleTool, true);
            }
        }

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

        private static void RoundedRectToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool rectTool = new RectTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strRect"), 3, ToolRectangle.RectType.Rounded);
                view.Document.ToolStack.Push(rectTool, true);
            }
        }

        private static void EllipseToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool ellipseTool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 2, ToolEllipse.EllipseType.Ordinary, false);
                view.Document.ToolStack.Push(ellipseTool, true);
            }
        }

        private static void EllipseDiameterToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool ellipseTool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 2, ToolEllipse.EllipseType.Diameter, false);
                view.Document.ToolStack.Push(ellipseTool, true);
            }
        }

        private static void EllipseThreeRadiusToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool ellipseTool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 3, ToolEllipse.EllipseType.ThreeRadius, false);
                view.Document.ToolStack.Push(ellipseTool, true);
            }
        }

        private static void ArcThreePointToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                // All three arc variants take 3 points and differ only in ArcType.
                Tool arcTool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.ThreePoint);
                view.Document.ToolStack.Push(arcTool, true);
            }
        }

        private static void ArcTangentToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool arcTool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.Tangent);
                view.Document.ToolStack.Push(arcTool, true);
            }
        }

        private static void ArcBulgePointToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool arcTool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.BulgePoint);
                view.Document.ToolStack.Push(arcTool, true);
            }
        }

        private static void ClosedPolyToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool polyTool = new PolyTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoly"), ToolPolygon.PolyType.Closed);
                view.Document.ToolStack.Push(polyTool, true);
            }
        }

        private static void OpenPolyToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool polyTool = new PolyTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoly"), ToolPolygon.PolyType.Open);
                view.Document.ToolStack.Push(polyTool, true);
            }
        }

        private static void PolyParallelToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Tool polyToolParallel = new PolyToolParallel(view.Document, view.ActiveFoil);
                view.Document.ToolStack.Push(polyToolParallel, true);
            }
        }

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

        private static void RoundedImageToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                view.Document.ToolStack.AbortAllTools();
                ImageTool imageTool = new ImageTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strImage"), 3, ToolRectangle.RectType.Rounded);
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
            if (sender is Point2DProperties)
            {
                Point2DPropertyPage point2DPropertyPage = new Point2DPropertyPage();
                point2DPropertyPage.SetDataReference(sender as CyDialogData);
                point2DPropertyPage.TreeImage = ResourceHelper.LoadBitmap("imgPoint2DPropertyPage16");
                point2DPropertyPage.ListImage = ResourceHelper.LoadBitmap("imgPoint2DPropertyPage32");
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

        private static void CopyParallelToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                BaseObject item = null;
                // The current selection is only used when called from the edit context menu with
                // exactly one selected object. A toolbar click always starts interactive picking.
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    // The "as" cast gives null when the selected item is not a BaseObject, and
                    // that case then falls back to the chooser below.
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                ToolCopyParallel toolCopyParallel = new ToolCopyParallel(view.Document, view.ActiveFoil, item);
                // Unlike the trim, split and contour handlers, this push always passes false, even
                // when an object was taken from the context menu.
                view.Document.ToolStack.Push(toolCopyParallel, false);
                if (item == null)
                {
                    // The chooser's detection filter takes the same types as the edit tool's
                    // TypeFilter set up in Initialize, so only objects the tool can process can be
                    // picked.
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
                    Type[] supportedObjectTypes = ToolCopyParallel.SupportedObjectTypes;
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
                ToolTrimLines toolTrimLine = new ToolTrimLines(view.Document, view.ActiveFoil, item);
                // Pushing with "item != null" gives the second argument true only when the tool
                // already has its object from the selection.
                view.Document.ToolStack.Push(toolTrimLine, item != null);
                if (item == null)
                {
                    // No object was picked up, so a chooser limited to the tool's supported types
                    // is stacked on top of the trim tool.
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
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
                ToolTrimTwoLines toolTrimTwoLine = new ToolTrimTwoLines(view.Document, view.ActiveFoil, item);
                view.Document.ToolStack.Push(toolTrimTwoLine, item != null);
                if (item == null)
                {
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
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

        private static void SplitLinesToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                BaseObject item = null;
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                ToolSplitLines toolSplitLine = new ToolSplitLines(view.Document, view.ActiveFoil, item);
                // The tool is pushed before any chooser, so the chooser sits above it and is
                // handled first. The chosen object then goes to the tool underneath.
                view.Document.ToolStack.Push(toolSplitLine, item != null);
                if (item == null)
                {
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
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

        private static void CreateContourToolClick(IView view, Guid toolId)
        {
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                BaseObject item = null;
                if (toolId == ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    item = view.Document.SelectedObjects[0] as BaseObject;
                }
                ToolCreateContour toolCreateContour = new ToolCreateContour(view.Document, view.ActiveFoil, item);
                // The second argument is true only when an object is already known. Without one,
                // the tool waits under a chooser that is pushed next.
                view.Document.ToolStack.Push(toolCreateContour, item != null);
                if (item == null)
                {
                    ToolChooseObject toolChooseObject = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);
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
            Graphics2D.imageList.Images.Clear();
            Graphics2D.categoryImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Graphics2D.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.point1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Point1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.pointHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("PointHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.line1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("Line1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.lineHow1ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("LineHow1.bmp"), Graphics2D.imageList.TransparentColor);
            Graphics2D.lineHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("LineHow2.bmp"), Graphics2D.imageList.TransparentColor);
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
            Graphics2D.imageHow2ImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("ImageHow2.bmp"), Graphics2D.imageList.TransparentColor);
            // The edit tool bitmaps are loaded by resource name without the ".bmp" suffix, unlike
            // the bitmaps above.
            Graphics2D.copyParallelImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolCopyParallel"), Graphics2D.imageList.TransparentColor);
            Graphics2D.trimLinesImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolTrimLines"), Graphics2D.imageList.TransparentColor);
            Graphics2D.trimTwoLinesImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolTrimTwoLines"), Graphics2D.imageList.TransparentColor);
            Graphics2D.splitLinesImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolSplitLines"), Graphics2D.imageList.TransparentColor);
            Graphics2D.createContourImageIndex = Graphics2D.imageList.Images.Add(ResourceHelper.LoadBitmap("imgToolCreateContour"), Graphics2D.imageList.TransparentColor);
        }
    }
}
