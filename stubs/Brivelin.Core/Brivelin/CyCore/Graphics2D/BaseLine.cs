// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D line from a start to an end point.</summary>
    [Serializable]
    public class BaseLine : Base2DObject
    {
        public BaseLine(Document document, bool viewSpecific, Vector3 startPoint, Vector3 endPoint, Line2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        protected BaseLine(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            StartPoint = (Vector3)info.GetValue("StartPoint", typeof(Vector3));
            EndPoint = (Vector3)info.GetValue("EndPoint", typeof(Vector3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("StartPoint", StartPoint);
            info.AddValue("EndPoint", EndPoint);
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            StartPoint = StartPoint.Transformed(matrix);
            EndPoint = EndPoint.Transformed(matrix);
        }

        public Vector3 StartPoint { get; set; }

        public Vector3 EndPoint { get; set; }

        public double Length
        {
            get { return StartPoint.GetDistanceTo(EndPoint); }
        }

        /// <summary>The line's own properties.</summary>
        public new Line2DProperties LineProps
        {
            get { return (Line2DProperties)Props2D; }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            viewMan.InsertLineSegment(this, StartPoint, EndPoint, base.LineProps, V2DObjectBehaviorFlags.None, DrawingPriority);
        }
    }
}
