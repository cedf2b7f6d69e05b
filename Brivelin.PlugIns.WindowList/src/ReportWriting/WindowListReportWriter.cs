/*
 * Writes the window report through the shared report writer, giving the base class the data's
 * window list and asking for an output file once.
 */
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.PlugIns.WindowList.Window;
using Brivelin.PlugIns.WindowList.Export;

namespace ReportWriting
{
    class WindowListReportWriter : AECReportWriter
    {
        public WindowListReportWriter(WindowListReportData reportData): base(reportData, false)
        {
            // The writer stores the list that WindowList refers to when the writer is built.
            this.genericExportList = reportData.WindowList;
        }


        public override ExportError Write(ExportMode exportMode)
        {
            WindowListReportData dataProps = this.Props as WindowListReportData;
            
            // No Data is available
            if(dataProps == null)
            {
                return ExportError.UnknownError;
            }
            if (dataProps.PrintDoc == true && exportMode == ExportMode.Report)
            {
                if (GetExportFile() == false) return ExportError.ExportCancelled;
            }

            // Clearing PrintDoc means a later Write on the same data does not prompt for a file
            // again.
            dataProps.PrintDoc = false;
            return base.Write(exportMode);
        }

    }
}
