// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a bank: its line, width and height.</summary>
    [Serializable]
    public class TerrainFormBankProperties : BaseTerrainShaperProperties
    {
        public TerrainFormBankProperties() : base(typeof(TerrainFormBank), 1.0)
        {
        }

        public Line2 Line { get; set; } = new Line2(0, 0, 0, 0);

        /// <summary>The width of the bank across its line.</summary>
        public double Width { get; set; } = 2.0;

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainFormBankProperties;
            if (target != null)
            {
                target.Line = new Line2(new Vector2(Line.p1), new Vector2(Line.p2));
                target.Width = Width;
            }
        }
    }
}
