// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
    public delegate void AddDialogPagesEventHandler(object sender, AddDialogPagesEventArgs e);
}
