using System.Windows.Forms;

namespace Brivelin.ZenlaFen
{
    /// <summary>Right-click menu of the explorer pane's shortcuts (executable entries).</summary>
    internal class ExplorerListViewRightClickPopMenu : ContextMenuStrip
    {
    }
}
