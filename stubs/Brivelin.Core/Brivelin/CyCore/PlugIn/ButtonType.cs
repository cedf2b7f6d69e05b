// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Kind of a temporary button that a tool adds to the "How" toolbar.</summary>
    public enum ButtonType
    {
        Button,
        StateButton,
        PopupMenu,
    }
}
