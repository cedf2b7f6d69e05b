// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A 2D object that holds other 2D objects, drawn through its transformation.</summary>
    public interface IV2DObjectContainer
    {
        V2DObjectCollList V2DObjects { get; }

        Matrix4 Transformation { get; }
    }
}
