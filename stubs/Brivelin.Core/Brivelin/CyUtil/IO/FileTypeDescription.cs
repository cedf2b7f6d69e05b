// Stand-in for the program's missing core framework.

namespace Brivelin.CyUtil.IO
{
    /// <summary>A kind of file: its description and its extensions.</summary>
    public class FileTypeDescription : IFileTypeDescription
    {
        public FileTypeDescription(string description, int extensionCount)
        {
            Description = description;
            Extensions = new string[extensionCount];
        }

        public string Description { get; private set; }

        public string[] Extensions { get; private set; }
    }
}
