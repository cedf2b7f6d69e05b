// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins).
namespace Brivelin.Plugins
{
    /// <summary>How a command shows in the menus: checked or not.</summary>
    public class PluginState
    {
        public bool Checked { get; set; }
    }
}
