// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of a row of a grid.</summary>
    public class BaseGridRowElementProperties : BaseGridArrayElementProperties
    {

    public virtual dynamic Height { get; set; }

    public virtual dynamic Width { get; set; }

    public virtual dynamic ResizeOptions { get; set; }

    public virtual dynamic BorderTop { get; set; }

    public virtual dynamic IgnoreOpenings { get; set; }

    public virtual dynamic FixDimensions { get; set; }
    }
}
