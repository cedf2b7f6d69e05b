// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using System.Collections.Generic;
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Text
{
    /// <summary>The properties of a text (font, size ...).</summary>
    [Serializable]
    public class TextProperties : BaseProperties
    {
        public TextProperties(Type objectType) : base(objectType)
        {
        }

        public TextProperties(Type objectType, int index) : base(objectType)
        {
        }

        public TextProperties(TextProperties source) : base(source)
        {
        }

        /// <summary>The text's font, alignment and size.</summary>
        public Brivelin.CyCore.V2D.TextData TextData { get; private set; } = new Brivelin.CyCore.V2D.TextData();

        /// <summary>The text shown.</summary>
        public string Text { get; set; }

        [NonSerialized] private System.Drawing.Font m_font;

        /// <summary>The font of the text data.</summary>
        public System.Drawing.Font Font
        {
            get { return m_font ?? (m_font = TextData.CreateFont()); }
        }

        /// <summary>Creates the font of the text data anew (after the data changed).</summary>
        public void CreateFontObject()
        {
            m_font = TextData.CreateFont();
        }

        /// <summary>
        /// The text's size in the world: its height is the world height (a text not scaled keeps its view
        /// height: the values handed in), its width follows the font's proportions.
        /// </summary>
        public void UpdateWorldDimensions(IView view, ref double height, ref double width)
        {
            if (!TextData.Scaled)
                return;
            height = TextData.WorldHeight;
            System.Drawing.Size size = System.Windows.Forms.TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, Font);
            width = size.Height == 0 ? 0 : height * size.Width / size.Height;
        }

        /// <summary>Takes the values of the registered properties of the same object type, where there are.</summary>
        public void ReadDefaults(CyDialogDefaultsEventArgs e)
        {
            TextProperties defaults = Application.BaseProps.FindBaseProperties(ObjectType) as TextProperties;
            if (defaults != null && defaults != this)
                ObjectName = defaults.ObjectName;
        }

        public virtual double Angle { get; set; }
    }
}
