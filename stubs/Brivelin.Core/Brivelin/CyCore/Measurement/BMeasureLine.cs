// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>A measure line; here its rule for the angle of its text.</summary>
    public static class BMeasureLine
    {
        /// <summary>The angle of the line's direction, turned so that the text reads from left to right (in (-pi/2, pi/2]).</summary>
        public static double GetMeasureTextAngle(Vector2 direction)
        {
            double angle = Math.Atan2(direction.y, direction.x);
            if (angle > Math.PI / 2)
                angle -= Math.PI;
            else if (angle <= -Math.PI / 2)
                angle += Math.PI;
            return angle;
        }
    }
}
