// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The text of a window sill shown in the plan.</summary>
    public class BSillText : AECElement
    {

    public virtual dynamic TextProps { get; set; }

    public virtual dynamic ChildTextProps { get; set; }

    public virtual dynamic RebuildText(params object[] args)
    {
        return null;
    }
    }
}
