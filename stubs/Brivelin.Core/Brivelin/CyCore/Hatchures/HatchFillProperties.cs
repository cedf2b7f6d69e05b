// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Hatchures
{
    /// <summary>How an area is filled in a 2D view: style, colour and hatch.</summary>
    [Serializable]
    public class HatchFillProperties : FillProperties
    {
        /// <summary>No fill.</summary>
        public static HatchFillProperties Empty
        {
            get { return new HatchFillProperties(FillStyle.None, Color.Black); }
        }

        public HatchFillProperties()
        {
            FillColor = Color.LightGray;
        }

        public HatchFillProperties(FillStyle fillStyle, Color fillColor) : base(fillStyle, fillColor)
        {
        }

        public HatchFillProperties(FillProperties source) : base(source)
        {
        }

        protected HatchFillProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            return new HatchFillProperties(this);
        }
    }
}
