/*
 * Properties of free bar elements. A new bar gets a default 0.08 by 0.16 cross section when the
 * base leaves its width or height at zero or below.
 */
using System;
using System.Runtime.Serialization;

namespace DortaRo.Elements.BarElements
{
    /// <summary>
    /// Properties of the free bar elements (BarBaseElement) that the bar tools insert.
    /// </summary>
    [Serializable()]
    public class BarBaseProperties : BarNcBaseProperties
    {
        public BarBaseProperties(Type baseObjectType, int subType, bool createDefaultMaterials)
            : base(baseObjectType, subType, createDefaultMaterials)
        {
            if (Width <= 0)
                Width = 0.08;
            if (Height <= 0)
                Height = 0.16;
        }

        public BarBaseProperties(BarBaseProperties source)
            : base(source.ObjectType, source.ObjectSubType, false)
        {
            // The base is built without default materials. CopyValuesTo then takes the source's
            // values, and Width and Height are set again after it.
            source.CopyValuesTo(this);
            Width = source.Width;
            Height = source.Height;
        }

        /// <summary>
        /// Deserialization keeps the stored size; no defaults are applied here.
        /// </summary>
        public BarBaseProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
