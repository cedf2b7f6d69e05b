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

        /// <summary>The number of materials; the stand-in holds none of the renderer's.</summary>
        public int Count
        {
            get { return 0; }
        }

        /// <summary>The material at the index: the stand-in holds none.</summary>
        public object this[int index]
        {
            get { throw new ArgumentOutOfRangeException("index"); }
        }

        /// <summary>Clones or creates the renderer's materials; without the renderer there is nothing to create.</summary>
        public void CloneOrInstantiateVisuMaterials()
        {
        }

        /// <summary>Renumbers the renderer's materials; the stand-in holds none.</summary>
        public void ResetVisuMaterialIndices()
        {
        }

        /// <summary>Hands the renderer's materials to an element's list; the stand-in holds none to hand.</summary>
        public void UpdateVisuMaterials(Brivelin.CyVisu.Collections.MaterialList visuMaterials)
        {
        }
    }
}
