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

        /// <summary>Takes the values of the registered properties of the same object type, where there are.</summary>
        public void ReadDefaults(CyDialogDefaultsEventArgs e)
        {
            TextProperties defaults = Application.BaseProps.FindBaseProperties(ObjectType) as TextProperties;
            if (defaults != null && defaults != this)
                ObjectName = defaults.ObjectName;
        }

        public virtual dynamic Text { get; set; }
    }
}
