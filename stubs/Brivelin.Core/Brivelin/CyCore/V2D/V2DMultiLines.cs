// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
    /// <summary>Several lines of one style in a 2D view.</summary>
    public class V2DMultiLines : V2DObject
    {
        public V2DMultiLines(IEnumerable<Line2> lines, LineProperties lineProps)
        {
            Lines = new List<Line2>(lines);
            LineProps = lineProps;
        }

        public V2DMultiLines(IEnumerable<Line2> lines, LineProperties lineProps, V2DObjectBehaviorFlags flags)
            : this(lines, lineProps)
        {
            Flags = flags;
        }

        public List<Line2> Lines { get; private set; }

        public override V2DObject Clone()
        {
            V2DMultiLines clone = (V2DMultiLines)base.Clone();
            clone.Lines = Lines.ConvertAll(l => new Line2(new Brivelin.CyMath.Vector2(l.p1), new Brivelin.CyMath.Vector2(l.p2)));
            return clone;
        }


        /// <summary>How the lines behave in a view (movable, selectable ...).</summary>
        public V2DObjectBehaviorFlags Flags { get; private set; }

        public override V2DBoundingBox GetBoundingBox()
        {
            return LineBounds(Lines);
        }

        public override void Transform(Matrix4 matrix)
        {
            foreach (Line2 line in Lines)
            {
                line.p1 = new Vector2(matrix.MultPoint(new Vector3(line.p1)));
                line.p2 = new Vector2(matrix.MultPoint(new Vector3(line.p2)));
            }
        }

        /// <summary>The box around the lines, or null for none.</summary>
        internal static V2DBoundingBox LineBounds(List<Line2> lines)
        {
            if (lines.Count == 0)
                return null;
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (Line2 line in lines)
                foreach (Vector2 p in new[] { line.p1, line.p2 })
                {
                    minX = System.Math.Min(minX, p.x);
                    minY = System.Math.Min(minY, p.y);
                    maxX = System.Math.Max(maxX, p.x);
                    maxY = System.Math.Max(maxY, p.y);
                }
            return new V2DBoundingBox(minX, minY, maxX, maxY);
        }
    }
}
