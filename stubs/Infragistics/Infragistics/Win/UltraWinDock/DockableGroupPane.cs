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
  /// <summary>A pane that groups other panes: a tab control with a page for each control pane.</summary>
  public class DockableGroupPane : DockablePaneBase
  {
    private readonly DockablePanesCollection panes;
    internal TabControl tabs;

    public DockableGroupPane() : this(null)
    {
    }

    public DockableGroupPane(string key) : base(key)
    {
      panes = new DockablePanesCollection(this);
    }

    public DockablePanesCollection Panes
    {
      get { return panes; }
    }

    internal void PanesChanged()
    {
      if (tabs == null)
        return;
      foreach (DockablePaneBase pane in panes)
      {
        DockableControlPane controlPane = pane as DockableControlPane;
        if (controlPane != null)
        {
          TabPage page = controlPane.EnsurePage();
          if (!tabs.TabPages.Contains(page))
            tabs.TabPages.Add(page);
        }
      }
    }
  }
}
