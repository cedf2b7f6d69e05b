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
        /// <summary>The dialog was closed with OK (the reason the properties dialog applies its data with).</summary>
        Accept = DataChanged,
        ChangeReasonOk = DataChanged,
        /// <summary>Another page was chosen.</summary>
        ChangeReasonSwitchPage = TreeStructure,
        /// <summary>The page's values were set back.</summary>
        Reset,
    }
}
