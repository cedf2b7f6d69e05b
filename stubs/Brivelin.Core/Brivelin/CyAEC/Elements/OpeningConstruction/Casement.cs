// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A casement of a window construction.</summary>
    public class Casement : ElementBase
    {
    }
}
