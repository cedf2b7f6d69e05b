// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A window in a wall.</summary>
    public class BaseWindow : BaseOpening
    {

    public virtual dynamic Level { get; set; }

    public virtual dynamic Height { get; set; }

    public virtual dynamic GetOpeningPolys(params object[] args)
    {
        return null;
    }

    public virtual dynamic RefNormalRotationXY { get; set; }

    public virtual dynamic RefNormalRotationZ { get; set; }

    public virtual dynamic SetInsertionParent(params object[] args)
    {
        return null;
    }

    public virtual dynamic ValidateMeasureText(params object[] args)
    {
        return null;
    }

    public virtual dynamic WindowRepresentationProps { get; set; }

    public virtual dynamic FindOpeningMeasureText(params object[] args)
    {
        return null;
    }

    public virtual dynamic Width { get; set; }
    }
}
