/*
 * Report writer for the roof surface list. Write reads the roof collection from
 * RoofSurfaceListData and builds the per-story surface entries with RoofSurfaceListElements. It
 * sets them as genericExportList before the base writer runs.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Database;
using Brivelin.CyCore.Export;
using Brivelin.CyAEC;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Roof;


namespace FenviVan.MelvaTix.IxreTia {
    public class RoofSurfaceListExport : AECReportWriter {

        public RoofSurfaceListExport(ReportData  reportProps, bool oldVersion ) : base( reportProps, oldVersion ) {}

        public override ExportError Write(ExportMode exportMode) {
            RoofSurfaceListData data = Props as RoofSurfaceListData;
            // Any other properties type stops the export with UnknownError.
            if (data == null)
                return ExportError.UnknownError;

            RoofSurfaceListElements roofElemente = new RoofSurfaceListElements(data.RoofCollection);

            this.genericExportList = roofElemente.GetRoofSurfaceList();

            // In data mode the export file must be obtained first; otherwise CannotGetExportFile
            // is returned and nothing is written.
            if (exportMode == ExportMode.Data && GetExportFile() == false)
                return ExportError.CannotGetExportFile;
            return base.Write(exportMode);

        }
    }
}
