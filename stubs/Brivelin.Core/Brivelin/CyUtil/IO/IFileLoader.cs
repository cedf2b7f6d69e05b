// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>Reads one kind of file; registered with the IORegister of its file type.</summary>
    public interface IFileLoader : ILoader
    {
        /// <summary>The extensions it reads, with the dot (".cyc").</summary>
        string[] Extensions { get; }

        string Description { get; }

        /// <summary>Reads the file; what it returns depends on the file type (a document for documents).</summary>
        object Load(string fileName);
    }
}
