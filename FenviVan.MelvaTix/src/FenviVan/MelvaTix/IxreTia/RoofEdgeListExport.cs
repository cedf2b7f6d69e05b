/*
 * Report writer for the roof edge list. Write takes the roof collection from the report properties
 * and builds the per-story edge totals with RoofEdgeListElements. It stores them in
 * genericExportList and then hands off to the base writer.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Database;
using Brivelin.CyCore.Export;
using Brivelin.CyAEC;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;


namespace FenviVan.MelvaTix.IxreTia {
    public class RoofEdgeListExport : AECReportWriter {

        public RoofEdgeListExport(ReportData reportProps, bool oldVersion) : base(reportProps, oldVersion) {}

        public override ExportError Write(ExportMode exportMode) {
            RoofEdgeListData data = Props as RoofEdgeListData;
            // Any properties object other than RoofEdgeListData ends the export before a list is
            // built.
            if (data == null)
                return ExportError.UnknownError;
            
            RoofEdgeListElements roofElemente = new RoofEdgeListElements(data.RoofCollection);

            this.genericExportList = roofElemente.GetRoofEdgeList();

            // In data mode the export file is obtained before writing; if that fails, the result
            // is CannotGetExportFile.
            if (exportMode == ExportMode.Data && GetExportFile() == false)
                return ExportError.CannotGetExportFile;
            return base.Write(exportMode);

        }

    }
}
