// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>A cursor whose outline other objects can snap to.</summary>
    public interface ISnapableCursor
    {
        IGeo3D GetCursorHull(Vector3 point, ViewMapGeo viewMap);
    }
}
