// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Stair
{
    /// <summary>Which parts of a stair the replacement view shows.</summary>
    public enum eReplacementViewType
    {
        eNONE,
        eTOP,
        eBOTTOM,
        eBOTH
    }
}
