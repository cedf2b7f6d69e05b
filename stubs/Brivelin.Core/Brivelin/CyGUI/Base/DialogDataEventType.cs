// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
    /// <summary>What happened to a dialog's data.</summary>
    public enum DialogDataEventType
    {
        Changed,
        DialogDataChanged,
        /// <summary>013's names: the data changed; a value that is not drawn changed.</summary>
        DataChanged = Changed,
        NonVisualParamChanged

    }
}
