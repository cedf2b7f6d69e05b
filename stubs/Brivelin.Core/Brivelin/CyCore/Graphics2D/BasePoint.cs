// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D point.</summary>
    [Serializable]
    public class BasePoint : Base2DObject
    {
        public BasePoint(Document document, bool viewSpecific, Vector3 position, Point2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Position = position;
        }

        protected BasePoint(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Position = (Vector3)info.GetValue("Position", typeof(Vector3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Position", Position);
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            Position = Position.Transformed(matrix);
        }

        public Vector3 Position { get; set; }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            viewMan.InsertV2DObject(this, new V2DPoint(new Vector2(Position), new MarkerProperties()));
        }
    }
}
