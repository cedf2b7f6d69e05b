// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>Intersections in the plane.</summary>
    public static class Intersection2
    {
        /// <summary>The result of intersecting two lines.</summary>
        public class LineIntersection
        {
            public bool Hit { get; set; }
            public Vector2 IntersectionPoint { get; set; }
        }

        /// <summary>The result of intersecting two lines, under the name the tools use.</summary>
        public class LineIntersectionResult : LineIntersection
        {
            /// <summary>How the lines meet.</summary>
            public LineIntersectionType Type { get; set; }
        }

        /// <summary>The intersection of the infinite lines through the two lines.</summary>
        public static LineIntersectionResult IntersectionTwoLines(Line2 a, Line2 b)
        {
            return IntersectionTwoLines(a.p1, a.p2, b.p1, b.p2);
        }

        /// <summary>The intersection of the infinite lines through a1-a2 and b1-b2 (no hit for parallel lines).</summary>
        public static LineIntersectionResult IntersectionTwoLines(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2)
        {
            IntersectionResult result = new Line2(a1, a2).Intersection(new Line2(b1, b2));
            LineIntersectionType type = LineIntersectionType.Intersecting;
            if (!result.IsIntersecting)
            {
                // Parallel lines coincide when b1 lies on the line through a1-a2.
                double cross = (a2.x - a1.x) * (b1.y - a1.y) - (a2.y - a1.y) * (b1.x - a1.x);
                type = Math.Abs(cross) < Util.Epsilon ? LineIntersectionType.Coincides : LineIntersectionType.Parallel;
            }
            return new LineIntersectionResult { Hit = result.IsIntersecting, IntersectionPoint = result.Intersection2, Type = type };
        }

        /// <summary>How two lines meet.</summary>
        public enum LineIntersectionType
        {
            Intersecting,
            Parallel,
            Coincides
        }
    }
}
