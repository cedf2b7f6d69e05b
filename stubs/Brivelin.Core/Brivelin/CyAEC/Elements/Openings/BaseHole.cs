// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>A hole in a wall or a ceiling.</summary>
    public class BaseHole : BaseOpening
    {

    public virtual dynamic AddOpeningToFloorAbove(params object[] args)
    {
        return null;
    }

    public virtual dynamic GetOpeningPolys(params object[] args)
    {
        return null;
    }

    public virtual dynamic RefNormalRotationXY { get; set; }

    public virtual dynamic SetInsertionParent(params object[] args)
    {
        return null;
    }

    public virtual dynamic RefNormalRotationZ { get; set; }

    public virtual dynamic HoleProps { get; set; }

    public virtual dynamic Width { get; set; }

    public virtual dynamic Level { get; set; }

    public virtual dynamic Height { get; set; }

    public virtual dynamic OpeningSolid { get; set; }
    }
}
