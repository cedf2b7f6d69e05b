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
  /// <summary>A button that drops down its popup item (a popup control container) when clicked; ClosedUp
  /// follows when it closes.</summary>
  public class UltraDropDownButton : Button
  {
    private UltraPopupControlContainer popupItem;

    public event EventHandler ClosedUp;

    public UltraPopupControlContainer PopupItem
    {
      get { return popupItem; }
      set
      {
        if (popupItem != null)
          popupItem.Closed -= OnPopupClosed;
        popupItem = value;
        if (popupItem != null)
          popupItem.Closed += OnPopupClosed;
      }
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);
      if (popupItem != null)
        popupItem.Show(this);
    }

    private void OnPopupClosed(object sender, EventArgs e)
    {
      if (ClosedUp != null)
        ClosedUp(this, EventArgs.Empty);
    }
  }
}
