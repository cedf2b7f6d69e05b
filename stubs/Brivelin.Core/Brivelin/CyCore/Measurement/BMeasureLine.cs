// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>A line of a dimension.</summary>
    [Serializable]
    public class BMeasureLine : BaseObject
    {
        public BMeasureLine(Document document) : base(document)
        {
        }

        protected BMeasureLine(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The angle of a dimension's figure along the direction, turned so that it reads upright.</summary>
        public static double GetMeasureTextAngle(Vector2 direction)
        {
            double angle = Math.Atan2(direction.y, direction.x);
            if (angle > Math.PI / 2)
                angle -= Math.PI;
            else if (angle <= -Math.PI / 2)
                angle += Math.PI;
            return angle;
        }

        /// <summary>Makes the dimension the line's parent.</summary>
        public void SetParent(BMeasure measure)
        {
            Parent = measure;
        }

        public override bool IsViewSpecific
        {
            get { return true; }
        }
    }
}
