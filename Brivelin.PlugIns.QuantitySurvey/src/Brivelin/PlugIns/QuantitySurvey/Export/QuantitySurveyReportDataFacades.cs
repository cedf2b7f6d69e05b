/*
 * Holds the settings for the report over the facades of several buildings: the facade template, a
 * print flag and the list of BuildingFacadesCollectionItem entries that
 * QuantitySurveyReportWriterFacades uses as its rows. AddDialogPages puts one ReportDataPage bound
 * to this object into the export dialog tree. CopyValuesTo and Clone copy the base data plus
 * PrintDoc.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using Brivelin.PlugIns.QuantitySurvey.Facade;
using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.Export
{
    public class QuantitySurveyReportDataFacades : ReportData
    {
        #region Constructors and Destructors

        public QuantitySurveyReportDataFacades(List<BuildingFacadesCollectionItem> buildingsFacadesCollectionItems)
        {
            // With no active document the constructor returns before loading the template, and
            // BuildingsFacadesCollectionItems stays null.
            if (Brivelin.CyCore.Application.ActiveDocument == null)
            {
                return;
            }

            InitializeTemplateFile(Strings.strFacadeAreasTemplateFile);

            // The caller's list object itself is kept, so entries added to it later also show up
            // in the report.
            this.BuildingsFacadesCollectionItems = buildingsFacadesCollectionItems;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantitySurveyReportDataFacades"/> class as a copy of another one.
        /// </summary>
        ///
        /// <param name="original">
        /// The original.
        /// </param>
        private QuantitySurveyReportDataFacades(QuantitySurveyReportDataFacades original) : base(original)
        {
            // Only PrintDoc is carried over here; the copy's BuildingsFacadesCollectionItems is
            // left unset.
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

        /// <summary>
        /// Read once by the writer's constructor, so the list must be assigned before the writer is
        /// created.
        /// </summary>
        public List<BuildingFacadesCollectionItem> BuildingsFacadesCollectionItems { get; set; }

        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                // A null argument gives false and adds no page.
                return false;
            }

            var generalPage = new ReportDataPage
            {
                ListImage = (System.Drawing.Image)Brivelin.CyCore.ResourceHelper.LoadBitmap("imgExport32"),
                TreeImage = (System.Drawing.Image)Brivelin.CyCore.ResourceHelper.LoadBitmap("imgExport16"),
            };

            generalPage.SetDataReference(this);

            // Nests the page under the given parent node when there is one; otherwise the page is
            // added at the container's top level.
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

            var newData = destination as QuantitySurveyReportDataFacades;

            // A destination of another type is left untouched without error.
            if (newData == null)
            {
                return;
            }

            // Base data is copied before PrintDoc.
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
            // The private copy constructor copies the base data and PrintDoc.
            return new QuantitySurveyReportDataFacades(this);
        }
        #endregion

        #region Methods
        private void CopyOwnValuesTo(QuantitySurveyReportDataFacades destination)
        {
            destination.PrintDoc = this.PrintDoc;
        }
        #endregion
    }
}
