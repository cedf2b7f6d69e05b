using System;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;

namespace Brivelin.PlugIns.DxfImport
{
    /// <summary>
    /// Loader of DXF drawings: gives the 2D objects of the blocks and layers that the import data
    /// selects, centred on the origin.
    /// </summary>
    public class AcadDrawingLoader : IGraphics2DLoader
    {
        /// <summary>
        /// Gets or sets the import data (read and selected in the import dialog) the next Load uses.
        /// </summary>
        public AcadImportData ImportData { get; set; }

        public string[] Extensions
        {
            get { return new[] { ".dxf" }; }
        }

        public string Description
        {
            get { return ResourceHelper.GetString("strAcadFileDescription"); }
        }

        /// <summary>
        /// The 2D objects of the import data; null without import data or for another file.
        /// </summary>
        public V2DObjectList Load(string fileName)
        {
            if (ImportData == null || !string.Equals(ImportData.FileName, fileName, StringComparison.OrdinalIgnoreCase))
                return null;
            return ImportData.CreateV2DObjectList(true);
        }

        object Brivelin.CyUtil.IO.IFileLoader.Load(string fileName)
        {
            return Load(fileName);
        }
    }
}
