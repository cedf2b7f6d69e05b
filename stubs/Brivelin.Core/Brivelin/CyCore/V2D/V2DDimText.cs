// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>The text of a dimension.</summary>
    public class V2DDimText : V2DText
    {
        public V2DDimText(Vector2 position, string text, Font font, double worldHeight, double worldWidth, bool scaled, double angle, Color color,
                          int lineCount, HAlignment hAlign, VAlignment vAlign, V2DObjectBehaviorFlags flags, int priority)
            : base(position, text, font, worldHeight, worldWidth, scaled, angle, color, lineCount, hAlign, vAlign, flags, priority)
        {
        }
    }
}
