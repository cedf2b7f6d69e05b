// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The outline of an opening element (hole, window, door).</summary>
    public class BaseOpeningElementContour
    {

    public virtual dynamic Origin { get; set; }

    public virtual dynamic AddCircle(params object[] args)
    {
        return null;
    }

    public virtual dynamic AddPoly(params object[] args)
    {
        return null;
    }

    public virtual dynamic AddRect(params object[] args)
    {
        return null;
    }

    public virtual dynamic GetBBox(params object[] args)
    {
        return null;
    }
    }
}
