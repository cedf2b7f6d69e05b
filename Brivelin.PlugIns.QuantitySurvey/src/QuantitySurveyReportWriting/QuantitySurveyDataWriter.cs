using Brivelin.CyAEC;
using Brivelin.CyCore.Export;
using Brivelin.PlugIns.QuantitySurvey.Export;

namespace QuantitySurveyReportWriting
{
    /// <summary>
    /// The report writer for the quantity survey of the buildings.
    /// </summary>
    internal class QuantitySurveyDataWriter : AECReportWriter
    {
        /// <summary>
        /// Writes the building quantity report from QuantitySurveyList.
        /// </summary>
        public QuantitySurveyDataWriter(QuantitySurveyReportData reportData, bool oldVersion)
            : base(reportData, oldVersion)
        {
            // The rows of the report are taken from the generic export list of the base class.
            this.genericExportList = reportData.QuantitySurveyList;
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
            var reportData = this.Props as QuantitySurveyReportData;

            if (reportData == null)
            {
                return ExportError.Argument;
            }

            // The export file is asked for only when printing in overwrite mode; if the user
            // cancels, nothing is written.
            if (reportData.PrintDoc && exportMode == ExportMode.Overwrite)
            {
                if (!GetExportFile())
                {
                    return ExportError.UserCanelled;
                }
            }

            // PrintDoc is cleared before writing, so a later write does not ask for the file
            // again.
            reportData.PrintDoc = false;

            return base.Write(exportMode);
        }
        #endregion
    }
}
