// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using System.Runtime.Serialization;
using Brivelin.CyMath;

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

        protected BaseLinePath(SerializationInfo info, StreamingContext context) : base(info, context)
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

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, Polygon);
        }
    }
}
