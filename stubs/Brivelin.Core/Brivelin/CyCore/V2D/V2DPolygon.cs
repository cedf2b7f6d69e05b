// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A polygon (with holes) of a 2D view: its outline and its fill.</summary>
    public class V2DPolygon : V2DObject
    {
        public V2DPolygon(Poly2Ex poly, FillProperties fillProps, LineProperties lineProps)
        {
            Poly = poly;
            FillProps = fillProps;
            LineProps = lineProps;
        }

        public Poly2Ex Poly { get; private set; }

        public LineProperties LineProps { get; private set; }

        public FillProperties FillProps { get; private set; }
    }
}
