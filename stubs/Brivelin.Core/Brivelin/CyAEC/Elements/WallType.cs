// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements
{
    /// <summary>The kinds of walls and the wall-like elements drawn by the wall tool.</summary>
    public enum WallType
    {
        WallOuter,
        WallInnerCarrying,
        WallInnerNotCarrying,
        WallInnerLightWeight,
        WallInnerMoveable,
        DivideRoomWall,
        SuperWall,
        BearerUnderBeam,
        BearerUpstandBeam,
        CeilingDesign,
        CeilingDesignSpline,
        GroundDesign,
        eWall, eSpecialWall, ePartitionWall, eCurtainWall, eColumn, eBeam
    }
}
