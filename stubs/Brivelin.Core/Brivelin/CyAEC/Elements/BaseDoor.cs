// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A door in a wall.</summary>
    public class BaseDoor : BaseOpening
    {
    }
}
