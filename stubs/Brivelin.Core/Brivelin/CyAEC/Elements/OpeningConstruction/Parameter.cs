// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A named parameter of a window construction.</summary>
    public class Parameter
    {

    public virtual dynamic CreateBaseLine(params object[] args)
    {
        return null;
    }

    public virtual dynamic Distance { get; set; }

    public virtual dynamic GetBBox(params object[] args)
    {
        return null;
    }
    }
}
