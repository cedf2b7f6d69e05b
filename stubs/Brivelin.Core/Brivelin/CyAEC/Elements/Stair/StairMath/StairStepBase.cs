// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    /// <summary>A step of a stair model.</summary>
    public class StairStepBase
    {
        public StairStepBase(StaircaseBase parent, int index)
        {
            Parent = parent;
            Index = index;
        }

        public StaircaseBase Parent { get; private set; }
        public int Index { get; private set; }
        public double ZLevel { get; set; }

        /// <summary>The step's outline; that needs the stair engine.</summary>
        public Poly2 GetPoly2()
        {
            return null;
        }
    }
}
