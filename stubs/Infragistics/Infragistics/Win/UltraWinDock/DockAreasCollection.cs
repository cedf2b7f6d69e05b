// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
  /// <summary>The docked areas of the dock manager.</summary>
  public class DockAreasCollection : KeyedCollection<DockAreaPane>
  {
    private readonly UltraDockManager manager;

    internal DockAreasCollection(UltraDockManager manager)
    {
      this.manager = manager;
    }

    public int Add(DockAreaPane pane)
    {
      List.Add(pane);
      manager.Arrange();
      return List.Count - 1;
    }

    public void AddRange(DockAreaPane[] panes)
    {
      List.AddRange(panes);
      manager.Arrange();
    }
  }
}
