// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of a column of a grid.</summary>
    [Serializable]
    public class BaseGridColumnElementProperties : BaseGridArrayElementProperties
    {

    /// <summary>The column's width, its right border included.</summary>
    public virtual double Width { get; set; }

    public virtual double Height { get; set; }

    public virtual GridResizeOptions ResizeOptions { get; set; }

    public virtual double BorderRight { get; set; }

    public virtual bool IgnoreOpenings { get; set; }
    }
}
