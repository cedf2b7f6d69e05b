// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins).
namespace Brivelin.Plugins
{
    /// <summary>The commands the command framework loaded.</summary>
    public class PlugIns
    {
    }
}
