// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D arc.</summary>
    [Serializable]
    public class BaseArc : Base2DObject
    {
        public BaseArc(Document document, bool viewSpecific, Arc3 arc, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Arc = arc;
        }

        protected BaseArc(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Arc = (Arc3)info.GetValue("Arc", typeof(Arc3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Arc", Arc);
        }

        /// <summary>A mirroring matrix turns the arc's sense: its start and end change places.</summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            bool mirrored = matrix.GetMatrix34().Determinant < 0;
            Vector3 start = Arc.StartPoint.Transformed(matrix);
            Vector3 end = Arc.EndPoint.Transformed(matrix);
            Arc = new Arc3(Arc.Center.Transformed(matrix), Arc.RadiusX, Arc.RadiusY, mirrored ? end : start, mirrored ? start : end,
                           TransformedDirection(Arc.Normal, matrix));
        }

        public Arc3 Arc { get; set; }

        public Vector3 StartPoint
        {
            get { return Arc.StartPoint; }
        }

        public Vector3 EndPoint
        {
            get { return Arc.EndPoint; }
        }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, Arc.Discretize(false));
        }
    }
}
