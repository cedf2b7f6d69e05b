// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>State that a tool button is set to.</summary>
    public enum ToolButtonState
    {
        BtnEnabled,
        BtnDisabled,
        BtnVisible,
        BtnHidden,
    }
}
