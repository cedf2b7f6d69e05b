// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>A split button that shows its control in its drop-down.</summary>
  public class ControlContainerTool : ToolBase
  {
    public ControlContainerTool(string key) : base(key)
    {
    }

    internal override ToolStripItem CreateItemCore(bool inMenu)
    {
      ToolStripSplitButton item = new ToolStripSplitButton();
      item.ButtonClick += delegate { ItemClicked(item, null); };
      item.DropDownOpening += delegate
      {
        if (Control != null && item.DropDownItems.Count == 0)
          item.DropDownItems.Add(new ToolStripControlHost(Control));
      };
      return item;
    }

    public void ClosePopup()
    {
      foreach (ToolBase user in SharedProps.Users)
        foreach (ToolStripItem item in user.Items)
        {
          ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
          if (dropDownItem != null)
            dropDownItem.HideDropDown();
        }
    }
  }
}
