// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
  /// <summary>Shows its control as a drop-down below a control.</summary>
  public class UltraPopupControlContainer : Component
  {
    private ToolStripDropDown dropDown;

    public UltraPopupControlContainer()
    {
    }

    public UltraPopupControlContainer(IContainer container) : this()
    {
      if (container != null)
        container.Add(this);
    }

    public event EventHandler Closed;

    public Control PopupControl { get; set; }

    /// <summary>Opens the popup control below the owner control.</summary>
    public void Show(Control owner)
    {
      if (PopupControl == null || owner == null)
        return;
      Close();
      dropDown = new ToolStripDropDown();
      dropDown.Items.Add(new ToolStripControlHost(PopupControl));
      dropDown.Closed += delegate
      {
        if (Closed != null)
          Closed(this, EventArgs.Empty);
      };
      dropDown.Show(owner, new Point(0, owner.Height));
    }

    public void Close()
    {
      if (dropDown != null)
      {
        dropDown.Close();
        dropDown.Items.Clear();
        dropDown.Dispose();
        dropDown = null;
      }
    }
  }
}
