// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The properties of a window built from a construction.</summary>
    public class OpeningConstructionProperties : AECProperties
    {

    public virtual dynamic Construction { get; set; }

    public virtual dynamic Width { get; set; }

    public virtual dynamic Height { get; set; }
    }
}
