using System.Windows.Forms;

namespace Brivelin.ZenlaFen
{
    /// <summary>Right-click menu of the explorer pane's categories.</summary>
    internal class ExplorerRightClickMenu : ContextMenuStrip
    {
    }
}
