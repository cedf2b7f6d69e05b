// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of an element of a grid array (row or column).</summary>
    public class BaseGridArrayElementProperties : AECProperties
    {

    public virtual dynamic MaterialId { get; set; }
    }
}
