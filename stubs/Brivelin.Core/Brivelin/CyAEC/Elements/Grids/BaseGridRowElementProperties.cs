// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of a row of a grid.</summary>
    [Serializable]
    public class BaseGridRowElementProperties : BaseGridArrayElementProperties
    {

    /// <summary>The row's height, its top border included.</summary>
    public virtual double Height { get; set; }

    public virtual double Width { get; set; }

    public virtual GridResizeOptions ResizeOptions { get; set; }

    public virtual double BorderTop { get; set; }

    public virtual bool IgnoreOpenings { get; set; }

    /// <summary>The heights the row may take (none: any height).</summary>
    public virtual System.Collections.Generic.List<double> FixDimensions { get; set; } = new System.Collections.Generic.List<double>();
    }
}
