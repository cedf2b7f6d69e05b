// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D rectangle through four corners (each next to the one before).</summary>
    [Serializable]
    public class BaseRect : Base2DObject
    {
        public BaseRect(Document document, bool viewSpecific, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Corners = new[] { p1, p2, p3, p4 };
        }

        protected BaseRect(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Corners = (Vector3[])info.GetValue("Corners", typeof(Vector3[]));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Corners", Corners);
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            for (int i = 0; i < Corners.Length; i++)
            {
                Corners[i] = Corners[i].Transformed(matrix);
            }
        }

        public Vector3[] Corners { get; }

        /// <summary>Length of the side from the first to the second corner.</summary>
        public double Length
        {
            get { return Corners[0].GetDistanceTo(Corners[1]); }
        }

        /// <summary>Length of the side from the first to the fourth corner.</summary>
        public double Breadth
        {
            get { return Corners[0].GetDistanceTo(Corners[3]); }
        }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, new Brivelin.CyMath.Geo3D.Poly3(Corners) { Closed = true });
        }
    }
}
