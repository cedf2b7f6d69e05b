// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.Serialization
{
    /// <summary>Base of the loaders of document files (objects ask the current loader for the file's version).</summary>
    public abstract class DocumentLoader
    {
    }
}
