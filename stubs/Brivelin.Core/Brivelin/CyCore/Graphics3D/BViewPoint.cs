// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>A stored viewpoint of a 3D view: eye, target and projection.</summary>
    [Serializable]
    public class BViewPoint : BaseObject
    {
        public BViewPoint(Document document, Vector3 eye, Vector3 target, bool isOrtho) : base(document)
        {
            Eye = eye;
            Target = target;
            IsOrtho = isOrtho;
        }

        protected BViewPoint(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Eye = (Vector3)info.GetValue("Eye", typeof(Vector3));
            Target = (Vector3)info.GetValue("Target", typeof(Vector3));
            IsOrtho = info.GetBoolean("IsOrtho");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Eye", Eye);
            info.AddValue("Target", Target);
            info.AddValue("IsOrtho", IsOrtho);
        }

        public Vector3 Eye { get; set; }
        public Vector3 Target { get; set; }
        public bool IsOrtho { get; set; }

        /// <summary>The eye (the camera's position).</summary>
        public Vector3 Position
        {
            get { return Eye; }
            set { Eye = value; }
        }

        public bool Ortho
        {
            get { return IsOrtho; }
            set { IsOrtho = value; }
        }

        /// <summary>The camera's up direction (z: the views keep the vertical up).</summary>
        public Vector3 Up { get; set; } = Vector3.unitZ;

        /// <summary>The camera's opening angle in degrees.</summary>
        public double FieldOfView { get; set; } = 45.0;


        /// <summary>The viewpoint's properties (its name).</summary>
        public BaseProperties Props
        {
            get { return new BaseProperties { ObjectName = Name }; }
        }
    }
}
