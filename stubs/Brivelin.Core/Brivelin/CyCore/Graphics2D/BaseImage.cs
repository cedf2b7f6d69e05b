// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>An image placed in a rectangle.</summary>
    [Serializable]
    public class BaseImage : BaseRect
    {
        public BaseImage(Document document, bool viewSpecific, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, Image2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, p1, p2, p3, p4, properties, copyProperties)
        {
        }

        protected BaseImage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
