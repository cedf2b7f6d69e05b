// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.V2D
{
    /// <summary>An object that a front view shows.</summary>
    public interface IFrontViewRepresentable
    {
    }
}
