// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A line of a 2D view.</summary>
    [System.Serializable]
    public class V2DLine : V2DObject
    {
        public V2DLine(Line2 line, LineProperties lineProps)
        {
            Line = line;
            LineProps = lineProps;
        }

        public V2DLine(Line2 line)
            : this(line, new LineProperties())
        {
        }

        public V2DLine(Line2 line, LineProperties lineProps, V2DObjectBehaviorFlags flags)
            : this(line, lineProps)
        {
            Flags = flags;
        }

        public V2DObjectBehaviorFlags Flags { get; private set; }

        public override V2DObject Clone()
        {
            V2DLine clone = (V2DLine)base.Clone();
            clone.Line = new Line2(new Vector2(Line.p1), new Vector2(Line.p2));
            return clone;
        }

        public Line2 Line { get; set; }

        public override V2DBoundingBox GetBoundingBox()
        {
            return new V2DBoundingBox(Math.Min(Line.p1.x, Line.p2.x), Math.Min(Line.p1.y, Line.p2.y), Math.Max(Line.p1.x, Line.p2.x), Math.Max(Line.p1.y, Line.p2.y));
        }

        public override void Transform(Matrix4 matrix)
        {
            Line.p1 = new Vector2(matrix.MultPoint(new Vector3(Line.p1)));
            Line.p2 = new Vector2(matrix.MultPoint(new Vector3(Line.p2)));
        }
    }
}
