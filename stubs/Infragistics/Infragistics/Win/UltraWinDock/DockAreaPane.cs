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
  /// <summary>A docked area of the host form: a panel at one side that shows its panes as tabs.</summary>
  public class DockAreaPane : DockableGroupPane
  {
    private Panel panel;

    public DockAreaPane(DockedLocation dockedLocation) : this(dockedLocation, null)
    {
    }

    public DockAreaPane(DockedLocation dockedLocation, string key) : base(key)
    {
      DockedLocation = dockedLocation;
    }

    private DockedLocation DockedLocation { get; set; }

    /// <summary>The panel that shows this area, once the manager has a host control.</summary>
    public Control Control
    {
      get { return panel; }
    }

    internal Panel EnsurePanel()
    {
      if (panel == null)
      {
        panel = new Panel();
        panel.Name = Key ?? "DockArea";
        panel.Tag = this;
        switch (DockedLocation)
        {
          case DockedLocation.DockedRight: panel.Dock = DockStyle.Right; break;
          case DockedLocation.DockedTop: panel.Dock = DockStyle.Top; break;
          case DockedLocation.DockedBottom: panel.Dock = DockStyle.Bottom; break;
          default: panel.Dock = DockStyle.Left; break;
        }
        panel.Size = Size.IsEmpty ? new Size(200, 200) : Size;
        tabs = new TabControl();
        tabs.Dock = DockStyle.Fill;
        panel.Controls.Add(tabs);
        PanesChanged();
      }
      return panel;
    }
  }
}
