// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.V2D
{
    /// <summary>What a 2D representation lets the user do with it.</summary>
    [Flags]
    public enum V2DObjectBehaviorFlags
    {
        None = 0,
        ReferencePoints = 1,
        Movable = 2,
        Rotatable = 4,
    }
}
