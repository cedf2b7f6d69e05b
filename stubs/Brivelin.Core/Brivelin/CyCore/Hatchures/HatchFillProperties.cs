// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Hatchures
{
    /// <summary>How an area is filled in a 2D view: the fill (colour, hatch, image) of the drawing objects.</summary>
    [Serializable]
    public class HatchFillProperties : FillProperties
    {
        public HatchFillProperties()
        {
            FillColor = Color.LightGray;
        }

        public HatchFillProperties(HatchFillProperties source) : base(source)
        {
        }

        public HatchFillProperties(FillStyle fillStyle, Color fillColor) : base(fillStyle, fillColor)
        {
        }

        public HatchFillProperties(FillProperties source) : base(source)
        {
        }

        /// <summary>No fill.</summary>
        public static HatchFillProperties Empty
        {
            get { return new HatchFillProperties(FillStyle.None, Color.Black); }
        }

        protected HatchFillProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>Whether the brush's pattern can be placed (moved and scaled) onto an area.</summary>
        public bool IsTransformableBrush(Brush brush)
        {
            return brush is TextureBrush || brush is HatchBrush;
        }

        /// <summary>Places a texture brush's pattern at the target's corner (the view's scale is the CAD engine's).</summary>
        public void TransformBrush(Brush brush, Rectangle target, ViewMap2D viewMap, Point origin)
        {
            TextureBrush texture = brush as TextureBrush;
            if (texture != null)
            {
                texture.ResetTransform();
                texture.TranslateTransform(target.X + origin.X, target.Y + origin.Y);
            }
        }

        public override object Clone()
        {
            return new HatchFillProperties(this);
        }

        /// <summary>The default fill.</summary>
        public static HatchFillProperties Default
        {
            get { return new HatchFillProperties(); }
        }
    }
}
