// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of an element of a grid array (row or column).</summary>
    [Serializable]
    public class BaseGridArrayElementProperties : AECProperties
    {

    /// <summary>The index of the element's visualisation material.</summary>
    public virtual int MaterialId { get; set; }
    }
}
