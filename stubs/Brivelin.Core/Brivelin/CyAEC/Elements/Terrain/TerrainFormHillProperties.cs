// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a hill: its rectangle and height.</summary>
    [Serializable]
    public class TerrainFormHillProperties : BaseTerrainShaperProperties
    {
        public TerrainFormHillProperties() : base(typeof(TerrainFormHill), 1.0)
        {
        }

        public Rect2 Rect { get; set; } = new Rect2(0, 0, 0, 0);

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainFormHillProperties;
            if (target != null)
            {
                target.Rect = new Rect2(Rect.origin.x, Rect.origin.y, Rect.width, Rect.height);
            }
        }
    }
}
