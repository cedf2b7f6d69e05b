// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.V2D
{
    /// <summary>From where a 3D object is seen in a 2D view.</summary>
    public enum Representation2D
    {
        TopDown,
    }
}
