// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Properties of a placed symbol: its size and the line and fill that replace the symbol's own.</summary>
    [Serializable]
    public class SymbolProperties : BaseProperties
    {
        public double Width { get; set; }
        public double Height { get; set; }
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

        /// <summary>Width to height of the symbol; 1 without a size.</summary>
        public double GetSymbolAspectRatio()
        {
            return Width > 0 && Height > 0 ? Width / Height : 1.0;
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
