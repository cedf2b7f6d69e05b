// Stand-in for the program's missing core framework.

namespace Brivelin.CyUtil.IO
{
    /// <summary>A writer of a kind of file: its name, the file types it writes and its options.</summary>
    public interface IWriter
    {
        string Name { get; }

        FileTypeDescriptionList SupportedFileTypes { get; }

        WriterOptions WriterOptions { get; }
    }
}
