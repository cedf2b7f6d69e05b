// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath
{
    /// <summary>An axis or plane of the model's coordinate system.</summary>
    public enum AxisType
    {
        AxisUndefined,
        eDefaultType = AxisUndefined,
        X,
        XiAx = X,
        Y,
        Z,
        ZAxis = Z,
        XY,
        PlaneXY = XY,
        zx,
        xyz,
        Noz,
        View,
    }
}
