// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>A hole in a wall or a ceiling.</summary>
    public class BaseHole : BaseOpening
    {
    }
}
