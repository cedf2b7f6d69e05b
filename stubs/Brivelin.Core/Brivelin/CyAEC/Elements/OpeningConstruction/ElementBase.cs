// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>An element (frame, casement, post, ...) of a window construction.</summary>
    public class ElementBase
    {

    public virtual dynamic GetTypeName(params object[] args)
    {
        return null;
    }

    public virtual dynamic CreateOutlinePoly2(params object[] args)
    {
        return null;
    }
    }
}
