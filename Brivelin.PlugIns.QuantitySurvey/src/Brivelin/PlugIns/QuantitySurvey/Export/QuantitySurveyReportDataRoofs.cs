using System.Collections.Generic;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using Brivelin.PlugIns.QuantitySurvey.Roof;


namespace Brivelin.PlugIns.QuantitySurvey.Export
{
/// <summary>
/// Report data for the roof areas report, one row per roof information collection.
/// </summary>
public class QuantitySurveyReportDataRoofs : ReportData
    {
        #region Constructors and Destructors

        /// <summary>
        /// With no active document the constructor returns early, so no template is loaded and the
        /// list stays null.
        /// </summary>
        public QuantitySurveyReportDataRoofs(List<RoofInformationItemCollection> roofInformationItemCollectionList)
        {
            if (Brivelin.CyCore.Application.ActiveDocument == null)
            {
                return;
            }

            InitializeTemplateFile(Strings.strRoofAreasTemplateFile);

            this.RoofInformationCollectionItems = roofInformationItemCollectionList;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantitySurveyReportDataRoofs"/> class as a copy of another one.
        /// </summary>
        ///
        /// <param name="original">
        /// The original.
        /// </param>
        private QuantitySurveyReportDataRoofs(QuantitySurveyReportDataRoofs original) : base(original)
        {
            // Only PrintDoc is copied here; the roof list is not copied into the clone.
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

        public List<RoofInformationItemCollection> RoofInformationCollectionItems { get; set; }

        /// <summary>
        /// Adds one general export page bound to this data, either under the given parent node or
        /// at the top level of the page container.
        /// </summary>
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

            // Copying onto itself would do nothing, so it returns at once.
            if (destination == this)
            {
                return;
            }

            var newData = destination as QuantitySurveyReportDataRoofs;

            // A destination of another type is ignored without an error.
            if (newData == null)
            {
                return;
            }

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
            return new QuantitySurveyReportDataRoofs(this);
        }
        #endregion

        #region Methods
        private void CopyOwnValuesTo(QuantitySurveyReportDataRoofs destination)
        {
            destination.PrintDoc = this.PrintDoc;
        }
        #endregion
    }
}
