// Stand-in for the program's missing core framework.

namespace Brivelin.CyUtil.IO
{
    /// <summary>A loader of some kind of file; the file loaders are the ones registered by type.</summary>
    public interface ILoader
    {
    }
}
