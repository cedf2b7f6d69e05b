// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The text of a window sill shown in the plan.</summary>
    public class BSillText : AECElement
    {
    }
}
