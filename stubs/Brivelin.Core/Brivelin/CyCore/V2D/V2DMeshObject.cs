// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
    /// <summary>The edges of a mesh seen in a 2D view.</summary>
    public class V2DMeshObject : V2DObject
    {
        public V2DMeshObject(IEnumerable<Line2> meshLines, LineProperties lineProps)
        {
            MeshLines = new List<Line2>(meshLines);
            LineProps = lineProps;
        }

        public List<Line2> MeshLines { get; private set; }

        public LineProperties LineProps { get; private set; }
    }
}
