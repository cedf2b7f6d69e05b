// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>The line of a wall that numeric input refers to.</summary>
    public enum WallSideNumInput
    {
        Axis,
        Middle,
        Left,
        Right,
        Inactive
    }
}
