// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A named parameter of a window construction.</summary>
    public class Parameter
    {
    }
}
