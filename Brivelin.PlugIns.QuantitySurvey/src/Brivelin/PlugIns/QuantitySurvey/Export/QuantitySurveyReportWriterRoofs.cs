/*
 * Writes the roof area report, taking its rows from the RoofInformationCollectionItems list of the
 * roof report data.
 */
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.Roof;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Collections;

using Brivelin.PlugIns.QuantitySurvey.Resources;

namespace Brivelin.PlugIns.QuantitySurvey.Export
{
    public class QuantitySurveyReportWriterRoofs : AECReportWriter
    {
        public QuantitySurveyReportWriterRoofs(QuantitySurveyReportDataRoofs reportData, bool oldVersion)
            : base(reportData, oldVersion)
        {
            // The rows of the report are taken from the generic export list of the base class.
            this.genericExportList = reportData.RoofInformationCollectionItems;
        }

        #region Behavior

        /// <summary>
        /// Write the export.
        /// </summary>
        ///
        /// <returns>
        /// The export error.
        /// </returns>
        public override ExportError Write(ExportMode exportMode)
        {
            var reportData = this.Props as QuantitySurveyReportDataRoofs;

            if (reportData == null)
            {
                // Any Props other than roof report data end the write with Argument.
                return ExportError.Argument;
            }

            // With PrintDoc true and Overwrite mode, the user is asked for the export file first;
            // a false result from GetExportFile returns UserCanelled without writing.
            if (reportData.PrintDoc && exportMode == ExportMode.Overwrite)
            {
                if (!GetExportFile())
                {
                    return ExportError.UserCanelled;
                }
            }

            // Reset so any later Write of this data goes straight to the base writer without the
            // file prompt.
            reportData.PrintDoc = false;

            return base.Write(exportMode);
        }
        #endregion

    }
}
