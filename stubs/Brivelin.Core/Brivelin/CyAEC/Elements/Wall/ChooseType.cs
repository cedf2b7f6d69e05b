// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>What a choose-wall tool picks.</summary>
    public enum ChooseType
    {
        NotDefined,
        Wall,
        WallType,
        Element,
        CurrentStory,
        CurrentBuilding,
        AllBuildings
    }
}
