// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D ellipse.</summary>
    [Serializable]
    public class BaseEllipse : Base2DObject
    {
        public BaseEllipse(Document document, bool viewSpecific, Ellipse3 ellipse, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Ellipse = ellipse;
        }

        protected BaseEllipse(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Ellipse = (Ellipse3)info.GetValue("Ellipse", typeof(Ellipse3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Ellipse", Ellipse);
        }

        /// <summary>Moves the centre and turns the ellipse's first axis with the matrix.</summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            Vector3 axis = TransformedDirection(new Vector3(Math.Cos(Ellipse.Rotation), Math.Sin(Ellipse.Rotation), 0), matrix);
            Ellipse = new Ellipse3(Ellipse.Center.Transformed(matrix), Ellipse.RadiusX, Ellipse.RadiusY, TransformedDirection(Ellipse.Normal, matrix),
                                   Math.Atan2(axis.y, axis.x));
        }

        public Ellipse3 Ellipse { get; set; }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }
    }
}
