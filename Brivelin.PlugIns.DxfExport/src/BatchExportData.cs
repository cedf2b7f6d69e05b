using Brivelin.CyCore;

namespace Brivelin.PlugIns.DxfExport
{
   /// <summary>
   /// The export data of a batch export: one file type and one set of options for several views,
   /// written one after another; CurrentViewMan is the view being written.
   /// </summary>
   public class BatchExportData
   {
      /// <summary>
      /// Gets or sets the type of the files to be created.
      /// </summary>
      public AcadFileType FileType { get; set; } = AcadFileType.AcR14_dxf;

      /// <summary>
      /// Gets the export options.
      /// </summary>
      public ExportOptions ExportOptions { get; } = new ExportOptions();

      /// <summary>
      /// Gets or sets the view manager of the view being written.
      /// </summary>
      public ViewMan2D CurrentViewMan { get; set; }
   }
}
