// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of an estate.</summary>
    [Serializable]
    public class TerrainEstateProperties : BaseTerrainElementProperties
    {
        public TerrainEstateProperties() : base(typeof(TerrainEstate))
        {
        }

        /// <summary>Properties for the registry (true) or for a tool or element.</summary>
        public TerrainEstateProperties(bool registered) : this()
        {
        }

    }
}
