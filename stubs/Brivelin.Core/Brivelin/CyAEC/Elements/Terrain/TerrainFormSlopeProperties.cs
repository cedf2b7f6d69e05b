// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a slope: its rectangle, the direction it falls in and its height.</summary>
    [Serializable]
    public class TerrainFormSlopeProperties : TerrainRectShaperProperties
    {
        public TerrainFormSlopeProperties() : base(typeof(TerrainFormSlope))
        {
        }

        /// <summary>The slope's tools for the command framework.</summary>
        public static TerrainFormSlopeTypeProps TypeProps { get; } = new TerrainFormSlopeTypeProps();

        /// <summary>The direction the slope falls in: from the edge it falls from towards the rectangle's centre.</summary>
        public Vector2 Direction { get; set; } = new Vector2(1, 0);

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainFormSlopeProperties;
            if (target != null)
            {
                target.Direction = new Vector2(Direction);
            }
        }
    }
}
