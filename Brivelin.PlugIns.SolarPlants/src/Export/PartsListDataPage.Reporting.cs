/*
 * PartsListData holds the export dialog's state: parts lists built per plant, the IDs of plants
 * chosen for export, each document view with a rendered picture, and the GUIDs of chosen views.
 * Cloning and CopyValuesTo both copy that state through BaseCopyTo. PartsListReportWriter's base
 * constructor rebuilds the solar data, groups generic panels into plant sections and fills export
 * variables with yield and reimbursement figures. The handler overload then adds every plant but
 * the first and every view, all marked as chosen. Write later keeps only chosen plants and views,
 * numbers item positions, may ask for a target file and hands over to the base writer.
 */
namespace Brivelin.PlugIns.SolarPlants.Export
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.RoofPanels;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Export;
    using Brivelin.CyCore.Settings;
    using Brivelin.CyCore.Utils;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyUtil;
    using Brivelin.CyUtil.Configuration;
    using Brivelin.PlugIns.SolarPlants.PartsList;
    using Brivelin.PlugIns.SolarPlants.Resources;
    using Brivelin.PlugIns.SolarPlants.Flat;
    using Brivelin.CyVisu.Public;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Brivelin.CyGUI.Base;
    using System.Reflection;
    using Brivelin.CyCore.Graphics3D;

    internal sealed class PartsListData : ReportData
    {
        /// <summary>
        /// When true and the export mode is File, Write asks for the export file before writing;
        /// the public constructor sets it to true.
        /// </summary>
        private Boolean selectExportFile;

        /// <summary>
        /// Parts lists per plant; Write exports only those whose ID appears in plantsToExport.
        /// </summary>
        private List<PlantPartsList> plantsList = new List<PlantPartsList>();

        /// <summary>
        /// IDs of chosen plants, matched against PlantPartsList.ID in Write.
        /// </summary>
        private List<String> plantsToExport = new List<String>();

        /// <summary>
        /// Readonly reference, so BaseCopyTo clears and refills it instead of replacing it.
        /// </summary>
        private readonly List<ViewExportInfo> allViews = new List<ViewExportInfo>();


        /// <summary>
        /// GUIDs of chosen views; a view in allViews whose GUID is absent here adds no picture to
        /// the report.
        /// </summary>
        private List<Guid> viewsToExport = new List<Guid>();



        /// <summary>
        /// Initializes a new instance of the <see cref="PartsListData"/> class.
        /// </summary>
        public PartsListData()
        {
            // Stored dialog defaults are looked up in the export configuration category resolved
            // for this data type.
            CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
            args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Export, this)];

            // Only when no defaults could be read is the template file set from the
            // request-template resource string.
            if (ReadDefaults(args) == false)
            {
                this.InitializeTemplateFile(Resources.Strings.strRequestTemplateFile);
            }

            this.selectExportFile = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PartsListData"/> class.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        private PartsListData(PartsListData data)
            : base(data)
        {
            // The source copies its lists into this new instance after the base class has copied
            // its own state.
            data.BaseCopyTo(this);
        }
        #region Public Properties
        /// <summary>
        /// Gets or sets the parts lists, that have to be exported.
        /// </summary>
        public List<PlantPartsList> PlantsList { get => plantsList;  set => plantsList=value;
        }

        /// <summary>
        /// The setter swaps the list itself; BaseCopyTo copies entries instead, so clones keep
        /// separate lists.
        /// </summary>
        public List<String> PlantsToExport { get => plantsToExport;  set => plantsToExport=value;
        }

        /// <summary>
        /// Gets or sets the views to export.
        /// </summary>
        public List<Guid> ViewsToExport { get =>viewsToExport;  set =>viewsToExport=value;
        }

        internal Boolean SelectExportFile { get=>selectExportFile;  set=>selectExportFile=value; }
        /// <summary>
        /// Gets all views.
        /// </summary>
        public List<ViewExportInfo> AllViews
        {
            get
            {
                return allViews;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The add dialog pages.
        /// </summary>
        /// <param name="args">
        /// The args.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public override Boolean AddDialogPages(CyDialogPageArgs args)
        {
            // Without arguments no page is added and false tells the caller so.
            if (args == null)
            {
                return false;
            }

            PartsListDataPage page = new PartsListDataPage();
            page.ListImage = Brivelin.PlugIns.SolarPlants.ResourceHelper.LoadBitmap("imgExport32");
            page.TreeImage = Brivelin.PlugIns.SolarPlants.ResourceHelper.LoadBitmap("imgExport16");
            // The page works on this instance, not on a copy.
            page.SetDataReference(this);

            // The page is nested under the parent node if there is one, else added at the top
            // level of the container.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        /// <summary>
        /// The copy values to.
        /// </summary>
        /// <param name="destination">
        /// The destination.
        /// </param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new CyUtil.BaseArgumentNullException("destination");
            }

            // Copying onto itself must stop here: BaseCopyTo clears the destination lists before
            // iterating the source ones, which would empty them.
            if (destination == this)
            {
                return;
            }

            PartsListData partsListData = destination as PartsListData;

            // Destinations of another type get nothing copied and no error.
            if (partsListData == null)
            {
                return;
            }

            // Base values are copied first, then this class's lists and flags.
            base.CopyValuesTo(partsListData);
            this.BaseCopyTo(partsListData);
        }

        /// <summary>
        /// The clone.
        /// </summary>
        /// <returns>
        /// The System.Object.
        /// </returns>
        public override object Clone()
        {
            return new PartsListData(this);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copy the base class to another report data class .
        /// </summary>
        /// <param name="destination">
        /// The destination.
        /// </param>
        private void BaseCopyTo(PartsListData destination)
        {
            // Parts lists and view infos go through their copy constructors; ViewExportInfo's copy
            // shares the same Image object. IDs and GUIDs are copied by value.
            destination.plantsList.Clear();

            foreach (var item in this.plantsList)
            {
                destination.plantsList.Add(new PlantPartsList(item));
            }

            destination.plantsToExport.Clear();

            foreach (String guid in this.plantsToExport)
            {
                destination.plantsToExport.Add(guid);
            }

            // Parent is assigned by reference, so both instances point to the same parent.
            destination.Parent = this.Parent;

            destination.allViews.Clear();

            foreach (var item in this.allViews)
            {
                destination.allViews.Add(new ViewExportInfo(item));
            }

            destination.viewsToExport.Clear();

            foreach (Guid guid in this.viewsToExport)
            {
                destination.viewsToExport.Add(guid);
            }

            destination.selectExportFile = this.selectExportFile;
        }
        #endregion
    }



    internal class PartsListReportWriter : AECReportWriter
    {
        public PartsListReportWriter(PartsListData reportData, BaseSolarData solarData )
                :base(reportData,false)
        {
            // Any exception is logged and construction completes, leaving only the export
            // variables added before the failure.
            try
            {
                // Rebuild runs before Props is read, so the result properties match the rebuilt
                // data.
                solarData.Rebuild();
                SolarResultProperties Result = solarData.Props;
                // The same direction, negative unit Y, is passed to each PlantSection.
                Vector3 roofDir = new Vector3(Vector3.negativeUnitY);
                List<BaseSolarPanel> elements = new List<BaseSolarPanel>();

                // Only panels lying directly in foils of the active document group, with non-null
                // panel properties of Generic type, are collected.
                foreach (var item in Brivelin.CyCore.Application.ActiveDocument.DocumentGroup.BaseObjectList)
                {
                    if (item is BFoil)
                    {
                        BFoil foil = item as BFoil;

                        foreach (var foilObject in foil.BaseObjectList)
                        {
                            if (foilObject is BaseSolarPanel && (foilObject as BaseSolarPanel).SolarPanelProps != null && (foilObject as BaseSolarPanel).SolarPanelProps.PanelType == CyAEC.Elements.RoofPanels.BaseRoofPanelProperties.RoofPanelType.Generic)
                                elements.Add(foilObject as BaseSolarPanel);
                        }
                    }
                }

                    var sections = new List<PlantSection>();

                foreach (BaseSolarPanel element in elements)
                {
                    // Count of modules per Plan
                    PlantSection ps = new PlantSection(Result, element, roofDir);
                    // IndexOf relies on PlantSection equality: a panel equal to an existing
                    // section increments that section's NumberOfModules instead of adding a new
                    // one. Example: three panels where two compare equal yield two sections, the
                    // shared one incremented once.
                    int sp = sections.IndexOf(ps);

                    if (sp >= 0)
                    {
                        sections[sp].NumberOfModules++;
                    }
                    else
                    {
                        sections.Add(ps);
                    }
                }
                solarData.Compute(false);
                this.CreateProjectData();
                // Stays 1.0 when the unit at index 14 is null, leaving money values unscaled.
                Double displayCurrencyFactor = 1.0;

                Unit selectedUnit = GlobalConfig.Units[14];

                if (selectedUnit != null)
                {
                    displayCurrencyFactor = selectedUnit.PresentationDescription.Factor;
                }

                // Each value is stored under a localized resource string as its variable name.
                this.ExportVariables.Add(Resources.Strings.strReportRegionalSolarYields, Result.RegionalSolarYields);
                this.ExportVariables.Add(Resources.Strings.strReportModuleArea, Result.ModuleArea);
                this.ExportVariables.Add(Resources.Strings.strReportNumberOfModules, Result.NumberOfModules);
                this.ExportVariables.Add(Resources.Strings.strReportSumPeakPower, Result.SumPeakPower);
                this.ExportVariables.Add(Resources.Strings.strReportPeakPowerPerSquareMeter, Result.PeakPowerPerSquareMeter);
                this.ExportVariables.Add(Resources.Strings.strReportEnergyPerSquareMeter, Result.EnergyPerSquareMeter);
                this.ExportVariables.Add(Resources.Strings.strReportEnergyPerYear, Result.EnergyPerYear);
                // Only the three reimbursement values are scaled by the currency factor; e.g. a
                // factor of 2.0 turns 100 into 200.
                this.ExportVariables.Add(Resources.Strings.strReportReimbursementPerYear, Result.ReimbursementPerYear * displayCurrencyFactor);
                this.ExportVariables.Add(Resources.Strings.strReportReimbursementPerSquareMeter, Result.ReimbursementPerSquareMeter * displayCurrencyFactor);
                this.ExportVariables.Add(Resources.Strings.strReportReimbursementAverage, Result.ReimbursementAverage * displayCurrencyFactor);
                // Falls back to "€" when no unit was found, matching the unscaled factor.
                this.ExportVariables.Add(Resources.Strings.strReportCurrencyToken, selectedUnit != null ? selectedUnit.PresentationDescription.Token : "€");
                // Version of the executing assembly.
                this.ExportVariables.Add(Resources.Strings.strProgramVersion, Assembly.GetExecutingAssembly().GetName().Version.ToString());

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }       
        }

        /// <summary>
        /// Chains to the other constructor first, so the solar data is rebuilt and the export
        /// variables are set before the lists are filled.
        /// </summary>
        public PartsListReportWriter(PartsList.PartsListHandler handler, PartsListData reportData, BaseSolarData solarData)
               : this(reportData,solarData )
        {
            //Don't add first entry. It's parent_wall
            for (int i = 1; i < handler.PlantList.Count; i++)
            {
                // Loop starts at index 1, skipping the first entry.
                PlantListItem item = handler.PlantList[i];
                PlantPartsList pList = handler.BuildPartsList(item.Guid);
                reportData.PlantsList.Add(pList);
                // Each built list is marked as chosen by its ID.
                reportData.PlantsToExport.Add(pList.ID);
            }

            // The document's views with their pictures, all chosen.
            foreach (IView view in Brivelin.CyCore.Application.ActiveDocument.Views)
            {
                // Pictures are rendered now, so they show the views as they are when the writer is
                // created.
                reportData.AllViews.Add(new ViewExportInfo(view.ViewGuid, view.ViewName, CreateViewImage(view)));
                reportData.ViewsToExport.Add(view.ViewGuid);
            }
        }

        #region Public Methods and Operators

        /// <summary>
        /// The write.
        /// </summary>
        /// <param name="exportMode">
        /// The export mode.
        /// </param>
        /// <returns>
        /// The Brivelin.CyCore.Export.ExportError.
        /// </returns>
        public override ExportError Write(CyCore.Export.ExportMode exportMode)
        {
            // Props not being PartsListData ends the export with WrongArguments.
            PartsListData reportData = this.Props as PartsListData;

            if (reportData == null)
            {
                return ExportError.WrongArguments;
            }

            List<PlantPartsList> selectedPlants = new List<PlantPartsList>();

            // Keeps PlantsList order; an ID listed twice in PlantsToExport still selects the plant
            // once.
            foreach (PlantPartsList partsList in reportData.PlantsList)
            {
               if (reportData.PlantsToExport.Contains(partsList.ID))
                {
                    selectedPlants.Add(partsList);
                }
            }

            foreach (var item in selectedPlants)
            {
                // Positions restart at 1 for each plant: a plant with three items gets 1, 2, 3.
                int i = 1;

                foreach (var partListItem in item.ItemList)
                {
                    partListItem.Position = i++;
                }
            }

            // The base writer exports the selected plants from this field.
            genericExportList = selectedPlants;

            // The chosen views' pictures go into the report under their names.
            foreach (ViewExportInfo view in reportData.AllViews)
            {
                if (reportData.ViewsToExport.Contains(view.Guid))
                {
                    // Each chosen view's picture is set as a variable named after the view.
                    this.ExportVariables[view.Name] = view.Image;
                }
            }

            // Only file exports with SelectExportFile set prompt; if GetExportFile fails, nothing
            // is written and NoExportFile is returned.
            if (exportMode == ExportMode.File && reportData.SelectExportFile == true)
            {
                if (!this.GetExportFile())
                {
                    return CyCore.Export.ExportError.NoExportFile;
                }
            }

            return base.Write(exportMode);
        }
        #endregion

        /// <summary>
        /// Renders a view to a bitmap, turning landscape images upright.
        /// </summary>
        Image CreateViewImage(IView view)
        {
            // 1200×900 is used when the view map is not a ViewMapGeo; otherwise the form's client
            // size is used.
            int clientWidth = 1200, clientHeight = 900;
            ViewMapGeo viewMapGeo = view.ViewMap as ViewMapGeo;

            if(viewMapGeo!=null)
            {
                clientWidth = viewMapGeo.ViewForm.ClientRectangle.Width;
                clientHeight = viewMapGeo.ViewForm.ClientRectangle.Height;
            }

            Image image = null;

            CyCore.Settings.RenderSettings settings = new CyCore.Settings.RenderSettings();
            settings.CurrentFileFormat = ImageFormat.Jpeg;
            settings.ImageWidth = clientWidth;
            settings.ImageHeight = clientHeight;

            ViewMap2D viewMap2D = view.ViewMap as ViewMap2D;

            // 2D views with non-zero size are drawn into a 32-bit ARGB bitmap; anything else falls
            // through to the 3D branch.
            if (viewMap2D != null && settings.ImageWidth != 0 && settings.ImageHeight != 0)
            {
                image = new Bitmap(settings.ImageWidth, settings.ImageHeight,PixelFormat.Format32bppArgb);
                viewMap2D.DrawAllToImage(image);
            }
            else
            {
                ViewMap3D viewMap3D = view.ViewMap as ViewMap3D;

                if (viewMap3D != null)
                {
                    //Create a camera from the current view point
                    BViewPoint viewPoint = viewMap3D.ExtractViewPoint();
                    // A camera is built from the view's current viewpoint using cloned position,
                    // target and up vectors, plus its projection mode and field of view.
                    ICameraNode viewCamera = SceneManager.CreateCameraNode();
                    viewCamera.Position = (Vector3)viewPoint.Position.Clone();
                    viewCamera.Target = (Vector3)viewPoint.Target.Clone();
                    viewCamera.Up = (Vector3)viewPoint.Up.Clone();
                    viewCamera.Ortho = viewPoint.Ortho;
                    viewCamera.FieldOfView = viewPoint.FieldOfView;

                    image = viewMap3D.Renderer.RenderToImage(viewMap3D.SceneGraph, viewCamera, clientWidth, clientHeight);
                }
            }

            Bitmap imageBitmap = image as Bitmap;

            // When neither branch produced a bitmap, an empty 32×32 bitmap is returned instead of
            // null.
            if (imageBitmap == null)
            {
                return new Bitmap(32, 32);
            }

            // Portrait images are returned unchanged.
            if (imageBitmap.Width < imageBitmap.Height)
            {
                return imageBitmap;
            }

            // Landscape and square images are rotated 90° clockwise: source pixel (j, i) lands at
            // (newWidth−1−i, j). Example: a 1200×900 source gives 900×1200, and its top-left pixel
            // lands at (899, 0), the top-right corner.
            Bitmap rotatedBitmap = new Bitmap(imageBitmap.Height, imageBitmap.Width);

            for (int i = 0; i < imageBitmap.Height; ++i)
                for (int j = 0; j < imageBitmap.Width; ++j)
                    rotatedBitmap.SetPixel(rotatedBitmap.Width - 1 - i, j, imageBitmap.GetPixel(j,i));

            return rotatedBitmap;
        }
    }
}
