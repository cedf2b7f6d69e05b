// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using System.Runtime.Serialization;
using Brivelin.CyMath;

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

        protected BasePoly(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Polygon = (Poly3)info.GetValue("Polygon", typeof(Poly3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Polygon", Polygon);
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            Polygon = new Poly3(Polygon);
            Polygon.Transform(matrix);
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
