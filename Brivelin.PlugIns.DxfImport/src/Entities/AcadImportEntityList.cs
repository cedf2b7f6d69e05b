using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.DxfImport.Entities
{
    /// <summary>
    /// List of imported CAD entities
    /// </summary>
    [Serializable]
    public class AcadImportEntityList : List<AcadImportEntity>
    {
        /// <summary>
        /// Links every entity to its layer
        /// </summary>
        public void RestoreReferences(AcadImportLayerList layerList)
        {
            foreach (AcadImportEntity entity in this)
            {
                entity.RestoreReference(layerList);
            }
        }
    }
}
