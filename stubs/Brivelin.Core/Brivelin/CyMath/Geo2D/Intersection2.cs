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
            public dynamic Type { get; set; }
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
            return new LineIntersectionResult { Hit = result.IsIntersecting, IntersectionPoint = result.Intersection2 };
        }

        public static dynamic LineIntersectionType { get; set; }
    }
}
