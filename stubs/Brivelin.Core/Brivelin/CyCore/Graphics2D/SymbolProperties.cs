// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Properties of a placed symbol: its size and the line and fill that replace the symbol's own.</summary>
    [Serializable]
    public class SymbolProperties : BaseProperties
    {
        /// <summary>The symbol's own 2D objects (set by the symbol; a copy of the properties shares them).</summary>
        public V2DObjectCollList V2DObjects { get; set; }

        /// <summary>The size the symbol is drawn with: the extent of its own 2D objects times the scale; setting it sets the scale.</summary>
        public double Width
        {
            get { return Extent().Width * ScaleX; }
            set { ScaleX = Extent().Width > 0 ? value / Extent().Width : ScaleX; }
        }

        public double Height
        {
            get { return Extent().Height * ScaleY; }
            set { ScaleY = Extent().Height > 0 ? value / Extent().Height : ScaleY; }
        }

        /// <summary>The unscaled extent of the symbol's own 2D objects; empty without them.</summary>
        private V2DBoundingBox Extent()
        {
            return (V2DObjects == null ? null : V2DObjects.GetBoundingBox()) ?? new V2DBoundingBox(0, 0, 0, 0);
        }

        public bool KeepAspectRatio { get; set; }
        public bool KeepWidth { get; set; }
        public LineProperties LineProps { get; set; }
        public HatchFillProperties FillProps { get; set; }

        /// <summary>Indices of the symbol's objects that have no fill of their own.</summary>
        public List<int> EmptyFillPropsIndizies { get; } = new List<int>();

        /// <summary>The scale in x and y the symbol is drawn with.</summary>
        public double ScaleX { get; private set; } = 1.0;

        public double ScaleY { get; private set; } = 1.0;

        public void ApplyScaling(double scaleX, double scaleY)
        {
            ScaleX = scaleX;
            ScaleY = scaleY;
        }

        /// <summary>Width to height of the symbol's own drawing (unscaled); 1 without an extent.</summary>
        public double GetSymbolAspectRatio()
        {
            V2DBoundingBox extent = Extent();
            return extent.Width > 0 && extent.Height > 0 ? extent.Width / extent.Height : 1.0;
        }

        /// <summary>Gives another symbol's properties these values (what the symbol's page edits).</summary>
        public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            SymbolProperties target = destination as SymbolProperties;
            if (target == null || target == this)
                return;
            target.Width = Width;
            target.Height = Height;
            target.KeepAspectRatio = KeepAspectRatio;
            target.KeepWidth = KeepWidth;
            target.LineProps = LineProps;
            target.FillProps = FillProps;
        }
    }
}
