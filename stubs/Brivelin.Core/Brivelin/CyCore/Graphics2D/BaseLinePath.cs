// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A path of 2D lines through the points of a polyline.</summary>
    [Serializable]
    public class BaseLinePath : Base2DObject
    {
        public BaseLinePath(Document document, bool viewSpecific, Poly3 polygon, Line2DProperties properties, bool copyPolygon, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Polygon = copyPolygon ? new Poly3(polygon) : polygon;
        }

        public Poly3 Polygon { get; set; }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, Polygon);
        }
    }
}
