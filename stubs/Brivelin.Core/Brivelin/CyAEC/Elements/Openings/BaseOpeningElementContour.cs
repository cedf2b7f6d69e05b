// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The outline of an opening element (hole, window, door).</summary>
    public class BaseOpeningElementContour
    {
    }
}
