// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D circle.</summary>
    [Serializable]
    public class BaseCircle : Base2DObject
    {
        public BaseCircle(Document document, bool viewSpecific, Circle3 circle, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Circle = circle;
        }

        protected BaseCircle(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Circle = (Circle3)info.GetValue("Circle", typeof(Circle3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Circle", Circle);
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            Circle = new Circle3(Circle.Center.Transformed(matrix), Circle.Radius, TransformedDirection(Circle.Normal, matrix));
        }

        public Circle3 Circle { get; set; }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, Circle.Discretize());
        }
    }
}
