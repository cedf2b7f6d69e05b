// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A foil that lies in a plane of its own (not the working plane of a story).</summary>
    public interface IFoilPlane
    {
    }
}
