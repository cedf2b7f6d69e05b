// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The kind of a value; its number is the index of its unit in UnitSettings.Units.</summary>
    public enum UnitType
    {
        LENGTH = 1,
        AREA = 10,
        VOLUME = 11
    }
}
