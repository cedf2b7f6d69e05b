// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>A cut-out in a wall.</summary>
    public class BaseCutOut : BaseOpening
    {
    }
}
