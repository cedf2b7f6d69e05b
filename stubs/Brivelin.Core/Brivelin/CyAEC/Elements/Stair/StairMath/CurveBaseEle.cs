// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    /// <summary>A straight element of a stair line, linked to the next one; positions are given by the distance along it.</summary>
    public class CurveBaseEle
    {
        public CurveBaseEle(Vector2 p1, Vector2 p2)
        {
            P1 = p1;
            P2 = p2;
            EndX = Length;
        }

        public Vector2 P1 { get; private set; }
        public Vector2 P2 { get; private set; }
        public CurveBaseEle NextChainLink { get; set; }
        /// <summary>What the element belongs to (a landing ...).</summary>
        public object Tag { get; set; }
        public double StartX { get; set; }
        public double EndX { get; set; }

        public double Length
        {
            get { return P2.Subtracted(P1).Length; }
        }

        /// <summary>The point at the distance x from the start.</summary>
        public void GetPositionXY(double x, ref Vector2 position)
        {
            double t = Length > 0 ? x / Length : 0;
            position = new Vector2(P1.x + (P2.x - P1.x) * t, P1.y + (P2.y - P1.y) * t);
        }
    }
}
