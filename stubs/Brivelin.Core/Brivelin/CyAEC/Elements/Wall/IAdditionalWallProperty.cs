// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>Marks properties that a wall tool hands to each wall besides the wall and layout properties.</summary>
    public interface IAdditionalWallProperty
    {
    }
}
