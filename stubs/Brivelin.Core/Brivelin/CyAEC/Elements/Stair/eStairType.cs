// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Stair
{
    public enum eStairType
    {
        WithHandrail,
        WithBrush,
        WithoutHandrail,
        Other,
        FloorParts,
        FloorUpstairs,
        FloorDownstairs,
        AscendingStair,
        eSTRAIGHT, eWINDER, eTURNRIGHT90, eTURNBACK90
    }
}
