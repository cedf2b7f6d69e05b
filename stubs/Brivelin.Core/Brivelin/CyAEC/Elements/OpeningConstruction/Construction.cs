// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A window construction: its elements and their geometry.</summary>
    public class Construction
    {

    public virtual dynamic Width { get; set; }

    public virtual dynamic Height { get; set; }

    public virtual dynamic UseParapetHeight { get; set; }

    public virtual dynamic ParapetHeight { get; set; }
    }
}
