// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins).
namespace Brivelin.Plugins
{
    /// <summary>An entry of the command history.</summary>
    public class HistoryItem
    {
    }
}
