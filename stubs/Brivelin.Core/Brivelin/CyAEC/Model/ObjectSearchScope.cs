// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Model
{
    /// <summary>Where an object search looks.</summary>
    public enum ObjectSearchScope
    {
        CurrentStory,
        FloorAndTopFloor,
        CurrentBuilding,
        AllBuildings
    }
}
