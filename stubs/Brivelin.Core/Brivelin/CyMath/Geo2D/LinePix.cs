// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>A line between two pixels of a view.</summary>
    public struct LinePix : IEquatable<LinePix>
    {
        public LinePix(int x1, int y1, int x2, int y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        public int X1 { get; }
        public int Y1 { get; }
        public int X2 { get; }
        public int Y2 { get; }

        /// <summary>Equal when both ends are the same pixels, in either order.</summary>
        public bool Equals(LinePix other)
        {
            return (X1 == other.X1 && Y1 == other.Y1 && X2 == other.X2 && Y2 == other.Y2) ||
                   (X1 == other.X2 && Y1 == other.Y2 && X2 == other.X1 && Y2 == other.Y1);
        }

        public override bool Equals(object obj)
        {
            return obj is LinePix && Equals((LinePix)obj);
        }

        public override int GetHashCode()
        {
            return (X1 + X2) * 397 ^ (Y1 + Y2);
        }
    }
}
