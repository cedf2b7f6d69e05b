// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>A spline given by its control points, discretized as a uniform cubic B-spline.</summary>
    [Serializable]
    public class Spline3 : ICloneable
    {
        private const int SegmentsPerSpan = 8;

        public Spline3(Poly3 controlPoints)
        {
            ControlPoints = controlPoints == null ? new Poly3() : (Poly3)controlPoints.Clone();
        }

        public Poly3 ControlPoints { get; private set; }

        public object Clone()
        {
            return new Spline3(ControlPoints);
        }

        public void CopyValuesFrom(Spline3 source)
        {
            ControlPoints = (Poly3)source.ControlPoints.Clone();
        }

        public void Translate(Vector3 v)
        {
            ControlPoints.Translate(v);
        }

        /// <summary>Points on the curve; fewer than four control points give the control polygon.</summary>
        public Poly3 Discretize()
        {
            int count = ControlPoints.PointCount;
            if (count < 4)
                return (Poly3)ControlPoints.Clone();
            Poly3 poly = new Poly3();
            for (int i = 0; i + 3 < count; i++)
            {
                Vector3 p0 = ControlPoints.Points[i], p1 = ControlPoints.Points[i + 1], p2 = ControlPoints.Points[i + 2], p3 = ControlPoints.Points[i + 3];
                for (int s = 0; s <= SegmentsPerSpan; s++)
                {
                    if (s == 0 && i > 0)
                        continue;
                    double t = (double)s / SegmentsPerSpan;
                    double b0 = (1 - t) * (1 - t) * (1 - t) / 6, b1 = (3 * t * t * t - 6 * t * t + 4) / 6;
                    double b2 = (-3 * t * t * t + 3 * t * t + 3 * t + 1) / 6, b3 = t * t * t / 6;
                    poly.Points.Add(new Vector3(b0 * p0.x + b1 * p1.x + b2 * p2.x + b3 * p3.x,
                                                b0 * p0.y + b1 * p1.y + b2 * p2.y + b3 * p3.y,
                                                b0 * p0.z + b1 * p1.z + b2 * p2.z + b3 * p3.z));
                }
            }
            poly.Closed = ControlPoints.Closed;
            return poly;
        }
    }
}
