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

        public LineProperties LineProps { get; private set; }
    }
}
