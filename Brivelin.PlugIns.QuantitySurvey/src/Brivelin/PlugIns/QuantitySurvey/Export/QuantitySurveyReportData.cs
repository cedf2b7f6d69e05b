/*
 * Holds the settings for a quantity-survey report of buildings: which template file to load, the
 * print options, a print flag and the list of per-building rows. The constructor picks the
 * template from the ReportType value. AddDialogPages attaches one ReportDataPage bound to this
 * object to the export dialog tree. CopyValuesTo and Clone duplicate the base data plus PrintDoc.
 * A report writer reads QuantitySurveyList as its rows and uses PrintDoc to decide whether to ask
 * for an export file.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using System.Collections.Generic;


namespace Brivelin.PlugIns.QuantitySurvey.Export
{
    public class QuantitySurveyReportData : ReportData
    {
        #region enums
        /// <summary>
        /// Selects the report template; All uses the general quantity template, and the others use
        /// the floor, wall-and-ceiling or facade template.
        /// </summary>
        public enum ReportType
        {
            All,
            FloorAreas,
            WallAndCeilingAreas,
            FacadeAreas
        }
        #endregion

        /// <summary>
        /// The quantity information of the buildings.
        /// </summary>
        public List<BuildingQuantityInformation> QuantitySurveyList;

        #region Constructors and Destructors

        public QuantitySurveyReportData(ReportType typeOfReport, PrintSelection printSelection)
        {
            this.PrintSelection = printSelection;

            // With no active document the constructor stops after storing printSelection: no
            // template is loaded and QuantitySurveyList stays null.
            if (Brivelin.CyCore.Application.ActiveDocument == null)
            {
                return;
            }

            switch (typeOfReport)
            {
                case ReportType.All:
                    InitializeTemplateFile(Strings.strReportQuantityTemplateFile);
                    break;
                case ReportType.FloorAreas:
                    InitializeTemplateFile(Strings.strFloorAreasTemplateFile);
                    break;
                case ReportType.WallAndCeilingAreas:
                    InitializeTemplateFile(Strings.strWallAndCeilingAreasTemplateFile);
                    break;
                case ReportType.FacadeAreas:
                    InitializeTemplateFile(Strings.strFacadeAreasTemplateFile);
                    break;
                default:
                    // Reached only by a value cast from an integer that names no member, such as
                    // (ReportType)7.
                    throw new ArgumentOutOfRangeException("typeOfReport", typeOfReport, null);
            }
            // Created after the template is loaded so a writer can take it as its rows; it starts
            // empty.
            this.QuantitySurveyList = new List<BuildingQuantityInformation>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantitySurveyReportData"/> class as a copy of another one.
        /// </summary>
        ///
        /// <param name="original">
        /// The original.
        /// </param>
        private QuantitySurveyReportData(QuantitySurveyReportData original) : base(original)
        {
            // The base constructor copies the shared report data and this call copies PrintDoc,
            // while PrintSelection and QuantitySurveyList are not set on the copy.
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

        public PrintSelection PrintSelection { get; set; }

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

            // A parent node nests the page under an existing entry; otherwise the page becomes a
            // top-level page of the container.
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

            // Copying onto itself would change nothing, so it returns at once.
            if (destination == this)
            {
                return;
            }

            var newData = destination as QuantitySurveyReportData;

            // A destination of another dialog-data type is ignored without error, and neither base
            // nor own values are copied.
            if (newData == null)
            {
                return;
            }

            // Base values are copied first, then PrintDoc, the one field this class adds to the
            // copy.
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
            return new QuantitySurveyReportData(this);
        }
        #endregion

        #region Methods
        private void CopyOwnValuesTo(QuantitySurveyReportData destination)
        {
            destination.PrintDoc = this.PrintDoc;
        }
        #endregion
    }
}
