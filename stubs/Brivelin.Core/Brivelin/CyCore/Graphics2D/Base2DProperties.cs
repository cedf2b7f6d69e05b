// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Properties shared by the 2D drawing objects: their line.</summary>
    [Serializable]
    public class Base2DProperties : BaseProperties
    {
        public Base2DProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        /// <summary>How the object's outline is drawn.</summary>
        public LineProperties LineProps { get; set; } = new LineProperties();

        /// <summary>A copy with its own line properties.</summary>
        public override object Clone()
        {
            Base2DProperties clone = (Base2DProperties)MemberwiseClone();
            clone.LineProps = LineProps != null ? (LineProperties)LineProps.Clone() : null;
            return clone;
        }
    }
}
