// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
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

        /// <summary>The ellipse as a closed polygon of 36 points.</summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            Poly3 outline = new Poly3 { Closed = true };
            double cos = Math.Cos(Ellipse.Rotation), sin = Math.Sin(Ellipse.Rotation);
            for (int i = 0; i < 36; i++)
            {
                double x = Ellipse.RadiusX * Math.Cos(2 * Math.PI * i / 36), y = Ellipse.RadiusY * Math.Sin(2 * Math.PI * i / 36);
                outline.Points.Add(new Vector3(Ellipse.Center.x + x * cos - y * sin, Ellipse.Center.y + x * sin + y * cos, Ellipse.Center.z));
            }
            InsertOutline(viewMan, outline);
        }
    }
}
