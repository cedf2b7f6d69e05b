/*
 * Holds the settings for the report on one facade: the single-facade template, a print flag, the
 * facade picture and the wall rows. FacadePropertiesPage builds it from the FacadeProperties shown
 * on the page. QuantitySurveyReportWriterSingleFacade reads FacadePicture as an export variable
 * and uses the FacadeWallInfos list of SingleFacadeWalls as its rows. AddDialogPages adds one page
 * bound to this object to the export dialog tree, and CopyValuesTo and Clone copy the base data
 * plus PrintDoc.
 */
using System.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.Facade;
using Brivelin.PlugIns.QuantitySurvey.Resources;


namespace Brivelin.PlugIns.QuantitySurvey.Export
{
    public class QuantitySurveyReportDataSingleFacade : ReportData
    {
        #region Constructors and Destructors

        public QuantitySurveyReportDataSingleFacade(FacadeProperties facadeData)
        {
            // With no active document the template is not loaded, and both FacadePicture and
            // SingleFacadeWalls stay null.
            if (Brivelin.CyCore.Application.ActiveDocument == null)
            {
                return; }

            InitializeTemplateFile(Strings.strSingleFacadeAreasTemplateFile);

            // The picture must be set on facadeData before this constructor runs;
            // FacadePropertiesPage draws it just before.
            this.FacadePicture = facadeData.FacadePicture;
            // This must be non-null before a writer is built, since the writer reads its
            // FacadeWallInfos in its constructor.
            this.SingleFacadeWalls = facadeData.FacadeWallInfos;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantitySurveyReportDataSingleFacade"/> class as a copy of another one.
        /// </summary>
        ///
        /// <param name="original">
        /// The original.
        /// </param>
        private QuantitySurveyReportDataSingleFacade(QuantitySurveyReportDataSingleFacade original) : base(original)
        {
            // Only PrintDoc is carried over; FacadePicture and SingleFacadeWalls are not set on
            // the copy.
            original.CopyOwnValuesTo(this);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the print doc.
        /// </summary>
        ///
        /// <value>
        /// The print doc.
        /// </value>
        public bool PrintDoc { get; set; }

        public FacadeWallInfoCollection SingleFacadeWalls { get; set; }

        public Bitmap FacadePicture { get; set; }

        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            var generalPage = new ReportDataPage
            {
                ListImage = (System.Drawing.Image)Brivelin.CyCore.ResourceHelper.LoadBitmap("imgExport32"),
                TreeImage = (System.Drawing.Image)Brivelin.CyCore.ResourceHelper.LoadBitmap("imgExport16"),
            };

            generalPage.SetDataReference(this);

            // Nests the page under a parent node when one is given; otherwise the page goes at the
            // container's top level.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(generalPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(generalPage);
            }


            return true;
        }

    
        /// <summary>
        /// A method for copying data.
        /// </summary>
        ///
        /// <param name="destination">
        /// The destination.
        /// </param>
        ///
        /// <exception cref="BaseArgumentNullException">
        /// Thrown when one or more required arguments are null.
        /// </exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }

            if (destination == this)
            {
                return;
            }

            var newData = destination as QuantitySurveyReportDataSingleFacade;

            // A destination of another type is ignored without error.
            if (newData == null)
            {
                return;
            }

            // Base data is copied first, then PrintDoc.
            base.CopyValuesTo(newData);

            this.CopyOwnValuesTo(newData);
        }

        /// <summary>
        /// A method for copying data.
        /// </summary>
        ///
        /// <returns>
        /// The object.
        /// </returns>
        public override object Clone()
        {
            return new QuantitySurveyReportDataSingleFacade(this);
        }
        #endregion

        #region Methods
        private void CopyOwnValuesTo(QuantitySurveyReportDataSingleFacade destination)
        {
            destination.PrintDoc = this.PrintDoc;
        }
        #endregion
    }
}
