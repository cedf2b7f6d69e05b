// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>A tool that drops down a control (for example the undo list) instead of a menu.</summary>
  public class PopupControlContainerTool : PopupToolBase
  {
    private ToolStripDropDown dropDown;

    public PopupControlContainerTool(string key) : base(key)
    {
    }

    internal override ToolStripItem CreateItemCore(bool inMenu)
    {
      ToolStripDropDownItem item;
      if (inMenu)
        item = new ToolStripMenuItem();
      else
        item = new ToolStripDropDownButton();
      if (Control != null)
      {
        dropDown = new ToolStripDropDown();
        dropDown.Items.Add(new ToolStripControlHost(Control));
        item.DropDown = dropDown;
      }
      return item;
    }

    /// <summary>Closes the dropped-down control.</summary>
    public void ClosePopup()
    {
      if (dropDown != null)
        dropDown.Close();
    }
  }
}
