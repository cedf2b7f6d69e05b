// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a terrain terrace.</summary>
    [Serializable]
    public class TerrainElementTerraceProperties : BaseTerrainElementProperties
    {
        public TerrainElementTerraceProperties() : base(typeof(TerrainElementTerrace))
        {
        }

        /// <summary>Properties for the registry (true) or for a tool or element.</summary>
        public TerrainElementTerraceProperties(bool registered) : this()
        {
        }

    }
}
