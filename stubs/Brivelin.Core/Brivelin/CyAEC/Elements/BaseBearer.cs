// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A bearer (under beam or upstand beam): a wall-like beam.</summary>
    public class BaseBearer : BaseWall
    {
    }
}
