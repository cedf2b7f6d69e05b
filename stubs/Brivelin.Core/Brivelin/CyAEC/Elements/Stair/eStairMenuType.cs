// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Stair
{
    /// <summary>The stair tool last started from the menu: two points, polygonal, with landings.</summary>
    public enum eStairMenuType
    {
        Gwendel2P,
        GwendelPo,
        GwendelPk
    }
}
