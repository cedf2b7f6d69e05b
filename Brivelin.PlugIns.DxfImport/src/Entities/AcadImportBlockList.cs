using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// The blocks of the CAD file
    /// </summary>
    [Serializable]
    public class AcadImportBlockList : List<AcadImportBlock>, IDisposable
    {
        /// <summary>
        /// Get the block of the given name (compared ignoring case), or null
        /// </summary>
        public AcadImportBlock this[string name]
        {
            get { return Find(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// Links the entities and references of every block to their layers
        /// </summary>
        public void RestoreReferences(AcadImportLayerList layerList)
        {
            foreach (AcadImportBlock block in this)
            {
                block.Entities.RestoreReferences(layerList);
                block.References.RestoreReferences(layerList);
            }
        }

        public void Dispose()
        {
            foreach (AcadImportBlock block in this)
                block.Dispose();
            Clear();
        }
    }
}
