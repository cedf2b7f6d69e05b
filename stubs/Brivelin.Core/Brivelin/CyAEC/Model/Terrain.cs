// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The terrain of an environment: its foil, its top level and the terrain element, if one was made.</summary>
    [Serializable]
    public class Terrain
    {
        public Terrain(Document document)
        {
            Foil = new BFoil(document, "Terrain");
        }

        public BFoil Foil { get; private set; }

        public double TopLevel { get; set; }

        /// <summary>The terrain element; null while none was made.</summary>
        public TerrainObject TerrainObject { get; set; }
    }
}
