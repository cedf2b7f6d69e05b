// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Properties of 2D lines and line paths: the line, its length, and the symbol a line may be drawn with.</summary>
    [Serializable]
    public class Line2DProperties : Base2DProperties
    {
        public Line2DProperties(Type objectType) : this(objectType, 0)
        {
        }

        public Line2DProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public double Length { get; set; }

        /// <summary>The file of the symbol the line is drawn with.</summary>
        public string SymbolPath { get; set; }

        /// <summary>The symbol read from SymbolPath, or null.</summary>
        public Brivelin.CyCore.V2D.V2DObjectList Symbol { get; set; }

        /// <summary>Width (x) and height (y) of the symbol on the line.</summary>
        public Vector2 SymbolDimensions { get; set; } = new Vector2();

        /// <summary>A copy with its own line properties and symbol dimensions.</summary>
        public override object Clone()
        {
            Line2DProperties clone = (Line2DProperties)base.Clone();
            clone.SymbolDimensions = new Vector2(SymbolDimensions);
            return clone;
        }

        /// <summary>Width to height of the symbol; 1 without a symbol of some size.</summary>
        public double GetSymbolAspectRatio()
        {
            return SymbolDimensions.x > 0 && SymbolDimensions.y > 0 ? SymbolDimensions.x / SymbolDimensions.y : 1.0;
        }
    }
}
