// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>A tool that drops down a control (for example the undo list) instead of a menu. On a toolbar
  /// its button part raises the tool click and its arrow drops down the root tool's control.</summary>
  public class PopupControlContainerTool : PopupToolBase
  {
    public PopupControlContainerTool(string key) : base(key)
    {
    }

    /// <summary>Raised (by the root tool) when its control has dropped down.</summary>
    public event System.EventHandler Opened;

    /// <summary>Raised (by the root tool) when its dropped-down control closes.</summary>
    public event System.EventHandler Closing;

    internal override ToolStripItem CreateItemCore(bool inMenu)
    {
      ToolStripDropDownItem item;
      if (inMenu)
        item = new ToolStripMenuItem();
      else
      {
        ToolStripSplitButton button = new ToolStripSplitButton();
        button.ButtonClick += delegate { ItemClicked(button, null); };
        item = button;
      }
      Control control = RootTool.Control;
      if (control != null)
      {
        // One control, shown by each instance: it is handed to the drop-down that opens.
        ToolStripDropDown dropDown = new ToolStripDropDown();
        item.DropDown = dropDown;
        item.DropDownOpening += delegate
        {
          dropDown.Items.Clear();
          dropDown.Items.Add(new ToolStripControlHost(control));
        };
        PopupControlContainerTool root = (PopupControlContainerTool)RootTool;
        dropDown.Opened += delegate { if (root.Opened != null) root.Opened(root, System.EventArgs.Empty); };
        dropDown.Closing += delegate { if (root.Closing != null) root.Closing(root, System.EventArgs.Empty); };
      }
      return item;
    }

    /// <summary>Closes the dropped-down control.</summary>
    public void ClosePopup()
    {
      Control control = RootTool.Control;
      ToolStripDropDown dropDown = control != null ? control.Parent as ToolStripDropDown : null;
      if (dropDown != null)
        dropDown.Close();
    }
  }
}
