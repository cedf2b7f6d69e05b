// Stand-in for the program's missing core framework.

namespace Brivelin.CyUtil.IO
{
    /// <summary>Options of a writer.</summary>
    public class WriterOptions
    {
    }
}
