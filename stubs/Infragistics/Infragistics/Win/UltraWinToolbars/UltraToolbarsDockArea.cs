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
  /// <summary>A docked area of a form that takes the manager's toolbars of its position.</summary>
  public class UltraToolbarsDockArea : Control
  {
    private DockedPosition dockedPosition;
    private UltraToolbarsManager toolbarsManager;

    public DockedPosition DockedPosition
    {
      get { return dockedPosition; }
      set
      {
        dockedPosition = value;
        switch (value)
        {
          case DockedPosition.Top: Dock = DockStyle.Top; break;
          case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
          case DockedPosition.Left: Dock = DockStyle.Left; break;
          case DockedPosition.Right: Dock = DockStyle.Right; break;
        }
        if (toolbarsManager != null)
          toolbarsManager.ArrangeToolbars();
      }
    }

    public UltraToolbarsManager ToolbarsManager
    {
      get { return toolbarsManager; }
      set
      {
        toolbarsManager = value;
        if (value != null)
          value.ArrangeToolbars();
      }
    }

    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);
      if (toolbarsManager != null)
        toolbarsManager.ArrangeToolbars();
    }

    /// <summary>Sizes the area to the strips it holds.</summary>
    internal void FitToStrips()
    {
      // This stub stacks its strips one per row: a top or bottom area takes the sum of their
      // heights, a side area the sum of their widths, and strips of hidden toolbars add nothing,
      // whereas Infragistics lays out its toolbars itself.
      int size = 0;
      bool horizontal = dockedPosition == DockedPosition.Top || dockedPosition == DockedPosition.Bottom;
      foreach (Control control in Controls)
      {
        UltraToolbar toolbar = control.Tag as UltraToolbar;
        if (toolbar == null || toolbar.Visible)
          size += horizontal ? control.Height : control.Width;
      }
      if (horizontal)
        Height = size;
      else
        Width = size;
    }
  }
}
