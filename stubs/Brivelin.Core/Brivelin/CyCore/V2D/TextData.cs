// Stand-in for the program's missing core framework.
using System;
using System.Drawing;

namespace Brivelin.CyCore.V2D
{
    /// <summary>The look of a text: font, colour, alignment and height in the world.</summary>
    [Serializable]
    public class TextData : ICloneable
    {
        public string FontName { get; set; } = "Arial";

        public FontStyle FontStyle { get; set; } = FontStyle.Regular;

        public Color Color { get; set; } = Color.Black;

        public HAlignment HAlign { get; set; } = HAlignment.Left;

        public VAlignment VAlign { get; set; } = VAlignment.Bottom;

        /// <summary>Whether the height is in world units (else in view units).</summary>
        public bool Scaled { get; set; }

        public double WorldHeight { get; set; } = 1.0;

        /// <summary>The font's family (its name).</summary>
        public string FamilyName
        {
            get { return FontName; }
            set { FontName = value; }
        }

        /// <summary>A font of the text's name and style (at a fixed size; the world height scales it).</summary>
        public Font CreateFont()
        {
            return new Font(FontName, 10f, FontStyle);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public void CopyValuesFrom(TextData source)
        {
            FontName = source.FontName;
            FontStyle = source.FontStyle;
            Color = source.Color;
            HAlign = source.HAlign;
            VAlign = source.VAlign;
            Scaled = source.Scaled;
            WorldHeight = source.WorldHeight;
        }

        public void CopyValuesTo(TextData destination)
        {
            destination.CopyValuesFrom(this);
        }

        /// <summary>Reads the text's defaults from the configuration category of the event.</summary>
        public bool ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
        {
            var category = eventArgs.ConfigCategory;
            FontName = category.GetValue<string>("TextFontName", FontName);
            Scaled = category.GetValue<bool>("TextScaled", Scaled);
            WorldHeight = category.GetValue<double>("TextWorldHeight", WorldHeight);
            return true;
        }

        public bool WriteDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
        {
            var category = eventArgs.ConfigCategory;
            category.SetValue("TextFontName", FontName);
            category.SetValue("TextScaled", Scaled);
            category.SetValue("TextWorldHeight", WorldHeight);
            return true;
        }

        public virtual System.Drawing.FontStyle Style { get; set; }

        public virtual double Height { get; set; }
    }
}
