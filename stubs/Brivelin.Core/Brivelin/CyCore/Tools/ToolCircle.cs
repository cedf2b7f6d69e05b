// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that draws a circle from its points.</summary>
    public abstract class ToolCircle : ToolPointsBase
    {
        /// <summary>How the points give the circle; a centre and a point on the rim go by several names.</summary>
        public enum CircleType
        {
            CenterPoint,
            Ordinary = CenterPoint,
            TwoPointsRadius = CenterPoint,
            Center = CenterPoint,
            CENTER_POINT_RADIUS_POINT = CenterPoint,
            Diameter,
            ThreePoints,
            ThreeRadius = ThreePoints,
            TwoPoints
        }

        protected ToolCircle(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int nPoints, CircleType circleType, bool diameter)
            : base(doc, foil, undoText, cursor, exclusiveMode, nPoints)
        {
            Type = circleType;
        }

        public CircleType Type { get; }

        /// <summary>Counts the point; once the circle has all its points it is complete (FinishedContinue).</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            return base.TransferPoint(point) == Result.Finished ? Result.FinishedContinue : Result.Continue;
        }

        /// <summary>The centre of the circle through three points, or null when they lie on one line.</summary>
        public static Vector2 GetCenterFromThreePoints(Vector2 first, Vector2 second, Vector2 third)
        {
            double d = 2.0 * (first.x * (second.y - third.y) + second.x * (third.y - first.y) + third.x * (first.y - second.y));
            if (Util.NearZero(d))
                return null;
            double s1 = first.x * first.x + first.y * first.y;
            double s2 = second.x * second.x + second.y * second.y;
            double s3 = third.x * third.x + third.y * third.y;
            return new Vector2((s1 * (second.y - third.y) + s2 * (third.y - first.y) + s3 * (first.y - second.y)) / d,
                               (s1 * (third.x - second.x) + s2 * (first.x - third.x) + s3 * (second.x - first.x)) / d);
        }
    }
}
