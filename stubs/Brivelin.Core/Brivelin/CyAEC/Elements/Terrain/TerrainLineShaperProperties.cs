// Stand-in for the program's missing core framework: the line and width that the bank and drain share.
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a form along a line: its line, width and height.</summary>
    [Serializable]
    public abstract class TerrainLineShaperProperties : BaseTerrainShaperProperties
    {
        protected TerrainLineShaperProperties(Type objectType) : base(objectType, 1.0)
        {
        }

        public Line2 Line { get; set; } = new Line2(0, 0, 0, 0);

        /// <summary>The width of the form across its line.</summary>
        public double Width { get; set; } = 2.0;

        public override void CopyValuesTo(CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as TerrainLineShaperProperties;
            if (target != null)
            {
                target.Line = new Line2(new Vector2(Line.p1), new Vector2(Line.p2));
                target.Width = Width;
            }
        }
    }
}
