// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Layer
{
    /// <summary>One layer of a layout (material and thickness).</summary>
    public class BaseLayer
    {
    }
}
