// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a terrain bed.</summary>
    [Serializable]
    public class TerrainElementBedProperties : BaseTerrainElementProperties
    {
        public TerrainElementBedProperties() : base(typeof(TerrainElementBed))
        {
        }

        /// <summary>Properties for the registry (true) or for a tool or element.</summary>
        public TerrainElementBedProperties(bool registered) : this()
        {
        }

    }
}
