// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyGUI.Drawing;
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

        public List<Line2> Lines { get; private set; }

        public override V2DObject Clone()
        {
            V2DMultiLines clone = (V2DMultiLines)base.Clone();
            clone.Lines = Lines.ConvertAll(l => new Line2(new Brivelin.CyMath.Vector2(l.p1), new Brivelin.CyMath.Vector2(l.p2)));
            return clone;
        }

        public override void Transform(Brivelin.CyMath.Matrix4 matrix)
        {
            foreach (Line2 line in Lines)
            {
                line.p1 = new Brivelin.CyMath.Vector2(matrix.MultPoint(new Brivelin.CyMath.Vector3(line.p1)));
                line.p2 = new Brivelin.CyMath.Vector2(matrix.MultPoint(new Brivelin.CyMath.Vector3(line.p2)));
            }
        }

        public LineProperties LineProps { get; private set; }
    }
}
