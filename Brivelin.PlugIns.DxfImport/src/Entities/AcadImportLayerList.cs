using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// The layers of the CAD file
    /// </summary>
    [Serializable]
    public class AcadImportLayerList : List<AcadImportLayer>
    {
        /// <summary>
        /// Get the layer of the given name (compared ignoring case, as CAD layer names are), or null
        /// </summary>
        public AcadImportLayer this[string name]
        {
            get { return Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}
