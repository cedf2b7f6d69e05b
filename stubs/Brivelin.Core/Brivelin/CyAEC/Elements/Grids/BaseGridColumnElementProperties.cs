// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of a column of a grid.</summary>
    public class BaseGridColumnElementProperties : BaseGridArrayElementProperties
    {
    }
}
