// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A window construction: its elements and their geometry.</summary>
    public class Construction
    {
    }
}
