// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of a column of a grid.</summary>
    public class BaseGridColumnElementProperties : BaseGridArrayElementProperties
    {

    public virtual dynamic Width { get; set; }

    public virtual dynamic Height { get; set; }

    public virtual dynamic ResizeOptions { get; set; }

    public virtual dynamic BorderRight { get; set; }

    public virtual dynamic IgnoreOpenings { get; set; }
    }
}
