// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
    /// <summary>A strip foundation under walls: laid out and measured like a wall.</summary>
    public class BaseStripFoundation : BaseWall
    {
    }
}
