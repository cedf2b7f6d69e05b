// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Foundation
{
    /// <summary>A strip foundation under a wall.</summary>
    public class BaseStripFoundation : BaseWall
    {
    }
}
