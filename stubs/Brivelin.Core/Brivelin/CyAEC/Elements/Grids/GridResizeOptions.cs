// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>How an element of a grid follows a change of the grid's size.</summary>
    public enum GridResizeOptions
    {
        None,
        Grid
    }
}
