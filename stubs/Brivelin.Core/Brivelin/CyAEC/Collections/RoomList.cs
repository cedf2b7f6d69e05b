// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Collections
{
    public class RoomList : List<BRoom>
    {
    }
}
