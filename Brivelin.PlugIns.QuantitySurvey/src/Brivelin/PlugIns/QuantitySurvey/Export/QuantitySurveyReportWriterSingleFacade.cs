/*
 * Writes the report for one facade: the facade picture goes in as an export variable, and the wall
 * entries of SingleFacadeWalls become the rows.
 */
using Brivelin.PlugIns.QuantitySurvey.Resources;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.QuantitySurvey.Export
{
    public class QuantitySurveyReportWriterSingleFacade : AECReportWriter
    {
        public QuantitySurveyReportWriterSingleFacade(QuantitySurveyReportDataSingleFacade reportData, bool oldVersion)
            : base(reportData, oldVersion)
        {
            // The picture is captured when the writer is built, so it must be drawn before this
            // point; a null picture is stored as an empty string.
            base.ExportVariables.Add(Strings.strReportQuantitySurveyFacadePicture, OrEmpty(reportData.FacadePicture));

            // The rows of the report are taken from the generic export list of the base class.
            this.genericExportList = reportData.SingleFacadeWalls.FacadeWallInfos;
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
            var reportData = this.Props as QuantitySurveyReportDataSingleFacade;

            if (reportData == null)
            {
                return ExportError.Argument;
            }

            // PrintDoc with Overwrite asks for the export file first; declining ends the write
            // with UserCanelled.
            if (reportData.PrintDoc && exportMode == ExportMode.Overwrite)
            {
                if (!GetExportFile())
                {
                    return ExportError.UserCanelled;
                }
            }

            // Cleared so a repeated Write does not prompt again.
            reportData.PrintDoc = false;


            return base.Write(exportMode);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces null with an empty string so the export variable always has a value.
        /// </summary>
        private static object OrEmpty(object objectData)
        {
            return objectData ?? string.Empty;
        }
        #endregion
    }


}
