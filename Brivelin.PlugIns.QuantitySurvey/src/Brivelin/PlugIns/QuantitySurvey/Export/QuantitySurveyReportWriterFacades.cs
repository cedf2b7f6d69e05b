/*
 * Writes the multi-building facade report, taking its rows from the
 * BuildingsFacadesCollectionItems list of the given report data.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Collections;
using Brivelin.PlugIns.QuantitySurvey.Facade;


namespace Brivelin.PlugIns.QuantitySurvey.Export
{
    public class QuantitySurveyReportWriterFacades : AECReportWriter
    {
        public QuantitySurveyReportWriterFacades(QuantitySurveyReportDataFacades reportData, bool oldVersion)
            : base(reportData, oldVersion)
        {
            // The rows of the report are taken from the generic export list of the base class.
            this.genericExportList = reportData.BuildingsFacadesCollectionItems;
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
            var reportData = this.Props as QuantitySurveyReportDataFacades;

            if (reportData == null)
            {
                // Props that are not facade report data end the write with Argument.
                return ExportError.Argument;
            }

            // Only a write that overwrites with PrintDoc set asks for the export file; if
            // GetExportFile returns false, the write stops with UserCanelled.
            if (reportData.PrintDoc && exportMode == ExportMode.Overwrite)
            {
                if (!GetExportFile())
                {
                    return ExportError.UserCanelled;
                }
            }

            // Cleared before writing, so a second Write on the same data skips the file prompt.
            reportData.PrintDoc = false;

            return base.Write(exportMode);
        }
        #endregion

    }
}
