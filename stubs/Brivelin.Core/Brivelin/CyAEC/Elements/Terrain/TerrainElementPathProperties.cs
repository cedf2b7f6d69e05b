// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a terrain path.</summary>
    [Serializable]
    public class TerrainElementPathProperties : BaseTerrainElementProperties
    {
        public TerrainElementPathProperties() : base(typeof(TerrainElementPath))
        {
        }

        /// <summary>Properties for the registry (true) or for a tool or element.</summary>
        public TerrainElementPathProperties(bool registered) : this()
        {
        }

    }
}
