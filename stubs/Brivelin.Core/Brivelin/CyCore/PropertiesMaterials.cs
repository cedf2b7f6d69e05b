// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>The materials of a properties object; the visual materials are the renderer's.</summary>
    [Serializable]
    public class PropertiesMaterials
    {
        /// <summary>Creates the renderer's materials; without the renderer there is nothing to create.</summary>
        public void InstantiateVisuMaterials(bool withTextures)
        {
        }
    }
}
