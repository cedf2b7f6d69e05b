// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
    /// <summary>Why a dialog page reports a change.</summary>
    public enum DialogChangeReason
    {
        DataChanged,
        ModifiedValues,
        Creation,
        ValueChange,
        /// <summary>Another node of a tree of pages was chosen.</summary>
        TreeStructure,
    }
}
