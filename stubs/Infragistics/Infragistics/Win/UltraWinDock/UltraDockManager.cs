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
  /// <summary>The dock manager: its dock areas are panels at the sides of the host control, each showing
  /// its panes' controls as tabs.</summary>
  public class UltraDockManager : Component, ISupportInitialize
  {
    private readonly DockAreasCollection dockAreas;
    private Control hostControl;
    private int initializing;

    public UltraDockManager()
    {
      dockAreas = new DockAreasCollection(this);
    }

    public UltraDockManager(IContainer container) : this()
    {
      if (container != null)
        container.Add(this);
    }

    public DockAreasCollection DockAreas
    {
      get { return dockAreas; }
    }

    public ImageList ImageList { get; set; }

    public Control HostControl
    {
      get { return hostControl; }
      set
      {
        hostControl = value;
        Arrange();
      }
    }

    public void BeginInit()
    {
      initializing++;
    }

    public void EndInit()
    {
      if (initializing > 0)
        initializing--;
      Arrange();
    }

    internal void Arrange()
    {
      if (hostControl == null || initializing > 0)
        return;
      foreach (DockAreaPane area in dockAreas)
      {
        Panel panel = area.EnsurePanel();
        if (panel.Parent != hostControl)
          hostControl.Controls.Add(panel);
      }
    }
  }
}
