// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Collections
{
    /// <summary>A list of walls.</summary>
    public class BaseWallList : List<BaseWall>
    {
    }
}
