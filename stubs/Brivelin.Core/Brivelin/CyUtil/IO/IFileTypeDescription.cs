// Stand-in for the program's missing core framework.

namespace Brivelin.CyUtil.IO
{
    /// <summary>A kind of file: its description and extensions.</summary>
    public interface IFileTypeDescription
    {
        string Description { get; }

        string[] Extensions { get; }
    }
}
