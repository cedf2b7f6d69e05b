/*
 * Fills the "ViewToolbars" popup menu with one checkable button per toolbar, leaving out the main
 * menu bar, and offers a key lookup that returns a state button from a tools collection.
 */
namespace Brivelin.ZenlaFen {
    public partial class MDIParent : System.Windows.Forms.Form, Brivelin.CyCore.IMDIParent {
        
        private void BuildToolbarsMenu() {
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ToolbarsMenu = this.utmMDIParentManagerBasis.Tools["ViewToolbars"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool;
            // If the tool is missing or is not a popup menu, no buttons are built.
            if (ToolbarsMenu == null) {
                return;
            }
            foreach (Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar in this.utmMDIParentManagerBasis.Toolbars) {
                if ((Toolbar.Key != "MainMenubar")) {
                    // The key is the toolbar key with a prefix, e.g. toolbar "Standard" gives
                    // "ToolbarMenuStandard".
                    Infragistics.Win.UltraWinToolbars.StateButtonTool Tool = new Infragistics.Win.UltraWinToolbars.StateButtonTool(("ToolbarMenu" + Toolbar.Key));
                    // The check state starts out matching the toolbar's current visibility.
                    Tool.Checked = Toolbar.Visible;
                    Tool.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
                    Tool.SharedProps.Caption = Toolbar.Text;
                    // Both tags carry the toolbar key, so a clicked button can be mapped back to
                    // its toolbar.
                    Tool.InstanceProps.Tag = Toolbar.Key;
                    Tool.Tag = Toolbar.Key;
                    this.utmMDIParentManagerBasis.Tools.Add(Tool);
                    ToolbarsMenu.Tools.Add(Tool);
                }
            }
        }
        private static Infragistics.Win.UltraWinToolbars.StateButtonTool FindStateButtonTool(Infragistics.Win.UltraWinToolbars.ToolsCollectionBase tools, string key) {
            if ((tools == null)) {
                return null;
            }
            // A negative index means the key is absent, so null is returned.
            int index = tools.IndexOf(key);
            if ((0 <= index)) {
                // Yields null when the tool under that key is not a state button.
                return (tools.GetItem(index) as Infragistics.Win.UltraWinToolbars.StateButtonTool);
            }
            return null;
        }
    }
}
