// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A plug-in that shows itself when the program has started.</summary>
    public interface IStartupPlugIn
    {
        /// <summary>Whether the plug-in wants OnStartup to be called.</summary>
        bool ShowOnStartup { get; }

        void OnStartup();
    }
}
