// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of the terrain: its depth below its surface.</summary>
    [Serializable]
    public class BaseTerrainProperties : BaseProperties
    {
        /// <summary>Properties for the registry (true) or for the terrain.</summary>
        public BaseTerrainProperties(bool registered) : base(typeof(BaseTerrain), 0)
        {
        }

        /// <summary>How deep the terrain's body reaches below its surface.</summary>
        public double Depth { get; set; } = 2.0;

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as BaseTerrainProperties;
            if (target != null)
                target.Depth = Depth;
        }
    }
}
