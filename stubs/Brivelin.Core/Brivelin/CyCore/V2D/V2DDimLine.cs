// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A dimension line from p1 to p2, drawn through the text position, with its end marks and extension lines.</summary>
    public class V2DDimLine : V2DObject
    {
        public V2DDimLine(Vector2 p1, Vector2 p2, Vector2 position, MarginStyle marginStyle, bool marginFilled, double marginLength,
                          double dimLineExtend, double extLineExtend, double extLineOffset, LineProperties lineProps,
                          V2DObjectBehaviorFlags flags, bool extLineSuppressed)
        {
            P1 = p1;
            P2 = p2;
            Position = position;
            MarginStyle = marginStyle;
            MarginFilled = marginFilled;
            MarginLength = marginLength;
            DimLineExtend = dimLineExtend;
            ExtLineExtend = extLineExtend;
            ExtLineOffset = extLineOffset;
            LineProps = lineProps;
            Flags = flags;
            ExtLineSuppressed = extLineSuppressed;
        }

        public Vector2 P1 { get; private set; }
        public Vector2 P2 { get; private set; }
        public Vector2 Position { get; private set; }
        public MarginStyle MarginStyle { get; private set; }
        public bool MarginFilled { get; private set; }
        public double MarginLength { get; private set; }
        public double DimLineExtend { get; private set; }
        public double ExtLineExtend { get; private set; }
        public double ExtLineOffset { get; private set; }
        public V2DObjectBehaviorFlags Flags { get; private set; }
        public bool ExtLineSuppressed { get; private set; }

        public override void Transform(Matrix4 matrix)
        {
            P1 = new Vector2(matrix.MultPoint(new Vector3(P1)));
            P2 = new Vector2(matrix.MultPoint(new Vector3(P2)));
            Position = new Vector2(matrix.MultPoint(new Vector3(Position)));
        }
    }
}
