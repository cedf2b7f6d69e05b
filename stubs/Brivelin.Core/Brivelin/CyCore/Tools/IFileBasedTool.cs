// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that places the object of a file.</summary>
    public interface IFileBasedTool
    {
        void Initialize(string fileName);
    }
}
