// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>A category of files, by name.</summary>
    public class FileTypeCategory : IFileTypeCategory
    {
        /// <summary>Files of no particular category.</summary>
        public static readonly IFileTypeCategory Unspecified = new FileTypeCategory("Unspecified");

        public FileTypeCategory(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>The loaders and writers registered for the category.</summary>
        public IORegister IORegister { get; } = new IORegister(default(CyFileType));

        /// <summary>The category's folder below the program's data folder, named after it.</summary>
        public DefaultPathList DefaultPaths
        {
            get { return new DefaultPathList(Name); }
        }
	}
}
