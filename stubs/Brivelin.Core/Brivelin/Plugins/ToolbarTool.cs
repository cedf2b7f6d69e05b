// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins).
namespace Brivelin.Plugins
{
    /// <summary>A tool a command hands to the toolbar.</summary>
    public class ToolbarTool
    {
    }
}
