// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>A category of files (library objects of one kind).</summary>
    public interface IFileTypeCategory
    {
        string Name { get; }

        /// <summary>The loaders and writers registered for the category.</summary>
        IORegister IORegister { get; }

        /// <summary>The folders the category's files are searched in.</summary>
        DefaultPathList DefaultPaths { get; }
    }
}
