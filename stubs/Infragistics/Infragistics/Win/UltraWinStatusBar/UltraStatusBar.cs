// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinStatusBar
{
  /// <summary>The status bar, over a StatusStrip: a status label for each panel.</summary>
  public class UltraStatusBar : StatusStrip
  {
    private readonly StatusPanelsCollection panels;

    public UltraStatusBar()
    {
      panels = new StatusPanelsCollection(this);
    }

    public StatusPanelsCollection Panels
    {
      get { return panels; }
    }

    internal void Arrange()
    {
      Items.Clear();
      foreach (UltraStatusPanel panel in panels)
        Items.Add(panel.Item);
    }
  }
}
