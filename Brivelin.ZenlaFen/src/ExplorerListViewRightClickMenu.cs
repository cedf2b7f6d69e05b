using System.Windows.Forms;

namespace Brivelin.ZenlaFen
{
    /// <summary>Right-click menu of the explorer pane's list view.</summary>
    internal class ExplorerListViewRightClickMenu : ContextMenuStrip
    {
    }
}
