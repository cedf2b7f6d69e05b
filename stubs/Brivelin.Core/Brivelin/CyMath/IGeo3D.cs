// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath
{
    /// <summary>A piece of 3D geometry (polygon, line ...), as snapping reads it.</summary>
    public interface IGeo3D
    {
    }
}
