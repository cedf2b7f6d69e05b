// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Grids
{
    /// <summary>The properties of a row of a grid.</summary>
    public class BaseGridRowElementProperties : BaseGridArrayElementProperties
    {
    }
}
