// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath.Geo3D
{
    /// <summary>A piece of 3D geometry (point, line, polygon ...).</summary>
    public interface IGeo3D
    {
    }
}
