// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    /// <summary>The model of a stair with landings.</summary>
    public class LandingStaircaseBase : StaircaseBase
    {
        public LandingStaircaseBase(BaseStairProperties properties, eStairType stairType) : base(properties)
        {
            StairType = stairType;
        }

        public eStairType StairType { get; private set; }
    }
}
