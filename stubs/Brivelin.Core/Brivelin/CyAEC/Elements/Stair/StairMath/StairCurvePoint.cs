// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    /// <summary>A step point on a stair line.</summary>
    public class StairCurvePoint
    {
        public Vector2 mKoord = new Vector2();
    }
}
