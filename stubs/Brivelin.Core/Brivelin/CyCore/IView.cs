// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A view of a document (2D or 3D); handed to tool and menu handlers.</summary>
    public interface IView
    {
    }
}
