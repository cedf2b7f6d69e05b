// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A text of a 2D view: its position, alignment, angle (radians), font and size in the world.</summary>
    [System.Serializable]
    public class V2DText : V2DObject
    {
        public V2DText(string text, Vector2 position, Font font)
        {
            Text = text;
            Position = position;
            TheFont = font;
        }

        public V2DText(Vector2 position, string text, Font font, double worldHeight, double worldWidth, bool scaled, double angle, Color color,
                       int lineCount, HAlignment hAlign, VAlignment vAlign, V2DObjectBehaviorFlags flags, int priority)
            : this(text, position, font)
        {
            WorldHeight = worldHeight;
            WorldWidth = worldWidth;
            Scaled = scaled;
            Angle = angle;
            FontColor = color;
            HAlign = hAlign;
            VAlign = vAlign;
            Flags = flags;
        }

        public V2DObjectBehaviorFlags Flags { get; private set; }

        /// <summary>The size of the text's box relative to the font's size, and the ratio of cell to text height (1 here).</summary>
        public static bool GetTextBoxDIN(Graphics g, Font font, string text, ref double worldHeight, ref double worldWidth, ref double aspectRatio, bool multiLine)
        {
            SizeF size = g.MeasureString(text ?? string.Empty, font);
            worldHeight = size.Height / font.Size;
            worldWidth = size.Width / font.Size;
            aspectRatio = 1.0;
            return true;
        }


        public override void Transform(Matrix4 matrix)
        {
            Position = new Vector2(matrix.MultPoint(new Vector3(Position)));
        }

        /// <summary>The box of the text at its position, its world width and height (the turn is left out).</summary>
        public override V2DBoundingBox GetBoundingBox()
        {
            return new V2DBoundingBox(Position.x, Position.y, Position.x + WorldWidth, Position.y + WorldHeight);
        }

        public string Text { get; set; }

        public Vector2 Position { get; set; }

        public HAlignment HAlign { get; set; } = HAlignment.Left;

        public VAlignment VAlign { get; set; } = VAlignment.Bottom;

        public double Angle { get; set; }

        public Color FontColor { get; set; } = Color.Black;

        public Font TheFont { get; set; }

        public V2DTextModifier TextModifier { get; set; }

        public double WorldHeight { get; set; }

        public double WorldWidth { get; set; }

        /// <summary>Whether the size is in world units (else in view units, times the view's scale).</summary>
        public bool Scaled { get; set; } = true;

        public int LineCount
        {
            get { return string.IsNullOrEmpty(Text) ? 0 : Text.Split('\n').Length; }
        }

        /// <summary>The text as shown in the view; this stand-in has no fields to fill in, so the text itself.</summary>
        public static string GetOutputText(string text, Document document, IView view)
        {
            return text;
        }
    }
}
