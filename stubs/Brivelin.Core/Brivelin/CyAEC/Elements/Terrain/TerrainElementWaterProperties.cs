// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a terrain water.</summary>
    [Serializable]
    public class TerrainElementWaterProperties : BaseTerrainElementProperties
    {
        public TerrainElementWaterProperties() : base(typeof(TerrainElementWater))
        {
        }

        /// <summary>Properties for the registry (true) or for a tool or element.</summary>
        public TerrainElementWaterProperties(bool registered) : this()
        {
        }

        public TerrainElementWater.Style Style { get; set; }

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainElementWaterProperties;
            if (target != null)
                target.Style = Style;
        }
    }
}
