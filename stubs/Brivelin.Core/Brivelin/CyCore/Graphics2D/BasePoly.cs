// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D polygon (closed) or polyline (open), filled by its properties.</summary>
    [Serializable]
    public class BasePoly : Base2DObject
    {
        public BasePoly(Document document, bool viewSpecific, Poly3 polygon, Filled2DProperties properties, bool copyPolygon, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Polygon = copyPolygon ? new Poly3(polygon) : polygon;
        }

        public Poly3 Polygon { get; set; }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, Polygon);
        }
    }
}
