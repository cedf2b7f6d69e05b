// Stand-in for the program's missing core framework: the rectangle that the hill, hollow, plateau and slope share.
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a form over a rectangle: its rectangle and height.</summary>
    [Serializable]
    public abstract class TerrainRectShaperProperties : BaseTerrainShaperProperties
    {
        protected TerrainRectShaperProperties(Type objectType) : base(objectType, 1.0)
        {
        }

        public Rect2 Rect { get; set; } = new Rect2(0, 0, 0, 0);

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainRectShaperProperties;
            if (target != null)
            {
                target.Rect = new Rect2(Rect.origin.x, Rect.origin.y, Rect.width, Rect.height);
            }
        }
    }
}
