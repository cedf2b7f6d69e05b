// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Hatchures;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Properties of filled 2D objects: line, fill, size and the shape they describe.</summary>
    [Serializable]
    public class Filled2DProperties : Base2DProperties
    {
        public Filled2DProperties(Type objectType, int objectSubType, Filled2DType filled2DType) : base(objectType, objectSubType)
        {
            Filled2DType = filled2DType;
        }

        public Filled2DType Filled2DType { get; set; }

        public HatchFillProperties FillProps { get; set; } = new HatchFillProperties();

        public double Width { get; set; }

        public double Height { get; set; }

        public bool KeepWidth { get; set; }

        public bool KeepAspectRatio { get; set; }

        /// <summary>Segments a round shape is drawn with.</summary>
        public int NumSegments { get; set; } = 36;

        /// <summary>A copy with its own line and fill properties.</summary>
        public override object Clone()
        {
            Filled2DProperties clone = (Filled2DProperties)base.Clone();
            clone.FillProps = FillProps != null ? (HatchFillProperties)FillProps.Clone() : null;
            return clone;
        }
    }
}
