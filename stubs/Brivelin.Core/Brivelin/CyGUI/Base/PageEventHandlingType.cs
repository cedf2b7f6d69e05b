// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
    /// <summary>When a list dialog's pages read their data and defaults.</summary>
    public enum PageEventHandlingType
    {
        None,
        UpdateOnShowPage,
        ReadDefaults,
        Default,
        PersistentDialog,
        NoFunctions
    }
}
