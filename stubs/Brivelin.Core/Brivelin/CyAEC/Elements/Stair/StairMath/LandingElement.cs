// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    /// <summary>A landing on a stair's walking line.</summary>
    public class LandingElement
    {
        public double mLevelZ;

        /// <summary>The landing's outline; that needs the stair engine.</summary>
        public Poly2 GetPoly2(StaircaseBase staircase)
        {
            return null;
        }
    }
}
