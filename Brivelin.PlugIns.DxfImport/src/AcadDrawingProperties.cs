using System;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.DxfImport
{
    /// <summary>
    /// Properties of an imported drawing: the file it came from, the scaling it was imported with,
    /// and the scale in x and y that the scale tool changes afterwards.
    /// </summary>
    [Serializable]
    public class AcadDrawingProperties : BaseProperties
    {
        public AcadDrawingProperties(AcadImportData importData)
        {
            FileName = importData.FileName;
            ImportScaling = importData.ImportOptions.Scaling;
            ScaleX = 1.0;
            ScaleY = 1.0;
        }

        /// <summary>
        /// Gets the name of the imported file.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the scaling the file was imported with.
        /// </summary>
        public double ImportScaling { get; private set; }

        /// <summary>
        /// Gets or sets the scale in x.
        /// </summary>
        public double ScaleX { get; set; }

        /// <summary>
        /// Gets or sets the scale in y.
        /// </summary>
        public double ScaleY { get; set; }
    }
}
