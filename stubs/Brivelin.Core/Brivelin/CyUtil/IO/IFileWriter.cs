// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>Writes one kind of file; registered with the IORegister of its file type.</summary>
    public interface IFileWriter
    {
        string[] Extensions { get; }

        string Description { get; }

        void Write(string fileName, object data);
    }
}
