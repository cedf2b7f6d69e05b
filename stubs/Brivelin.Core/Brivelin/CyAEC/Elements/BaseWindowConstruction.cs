// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A window built from a window construction.</summary>
    public class BaseWindowConstruction : BaseOpening
    {
    }
}
