// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Guides
{
    /// <summary>A 3D guide (construction line) of the document, on a reference plane.</summary>
    [Serializable]
    public class BGuide3D : BaseObject
    {
        /// <summary>A 3D guide through two points, on the plane (null: none given).</summary>
        public BGuide3D(Document document, Brivelin.CyMath.Vector3 p1, Brivelin.CyMath.Vector3 p2, Brivelin.CyMath.PlanePN referencePlane)
            : base(document)
        {
            P1 = new Brivelin.CyMath.Vector3(p1);
            P2 = new Brivelin.CyMath.Vector3(p2);
            ReferencePlane = referencePlane;
        }

        protected BGuide3D(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            P1 = (Brivelin.CyMath.Vector3)info.GetValue("P1", typeof(Brivelin.CyMath.Vector3));
            P2 = (Brivelin.CyMath.Vector3)info.GetValue("P2", typeof(Brivelin.CyMath.Vector3));
            ReferencePlane = (Brivelin.CyMath.PlanePN)info.GetValue("ReferencePlane", typeof(Brivelin.CyMath.PlanePN));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("P1", P1);
            info.AddValue("P2", P2);
            info.AddValue("ReferencePlane", ReferencePlane);
        }

        public Brivelin.CyMath.Vector3 P1 { get; set; }

        public Brivelin.CyMath.Vector3 P2 { get; set; }

        /// <summary>The plane the guide was drawn on.</summary>
        public Brivelin.CyMath.PlanePN ReferencePlane { get; set; }
    }
}
