// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A wall that only divides a room (no construction).</summary>
    public class DivideRoomWall : BaseWall
    {
    }
}
