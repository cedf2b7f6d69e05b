// Stand-in for the program's missing core framework.
using System;
using System.Drawing;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>A line between two pixels of a view.</summary>
    public struct LinePix : IEquatable<LinePix>
    {
        public Point p1;
        public Point p2;

        public LinePix(int x1, int y1, int x2, int y2)
        {
            p1 = new Point(x1, y1);
            p2 = new Point(x2, y2);
        }

        /// <summary>Equal when both ends are the same pixels, in either order.</summary>
        public bool Equals(LinePix other)
        {
            return (p1 == other.p1 && p2 == other.p2) || (p1 == other.p2 && p2 == other.p1);
        }

        public override bool Equals(object obj)
        {
            return obj is LinePix && Equals((LinePix)obj);
        }

        public override int GetHashCode()
        {
            return (p1.X + p2.X) * 397 ^ (p1.Y + p2.Y);
        }
    }
}
