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
  /// <summary>A panel of the status bar: a status label (or a hosted control).</summary>
  public class UltraStatusPanel : KeyedSubObjectBase
  {
    private readonly ToolStripStatusLabel label = new ToolStripStatusLabel();
    private PanelSizingMode sizingMode;
    private Control control;
    private ToolStripControlHost host;
    internal UltraStatusBar statusBar;

    public UltraStatusPanel()
    {
      label.AutoSize = false;
      label.Width = 100;
      label.TextAlign = ContentAlignment.MiddleLeft;
    }

    /// <summary>Whether the panel is shown.</summary>
    public bool Visible
    {
      get { return visible; }
      set
      {
        // Only a hosted control hides; the label stays, unlike Infragistics, which hides the
        // panel.
        visible = value;
        if (Control != null)
          Control.Visible = value;
      }
    }

    private bool visible = true;

    /// <summary>
    /// Style is only stored; Infragistics draws the date, time or progress for those styles.
    /// </summary>
    public PanelStyle Style { get; set; }

    public string Text
    {
      get { return label.Text; }
      set { label.Text = value; }
    }

    public int Width
    {
      get { return label.Width; }
      set { label.Width = value; }
    }

    public PanelSizingMode SizingMode
    {
      get { return sizingMode; }
      set
      {
        sizingMode = value;
        label.Spring = value == PanelSizingMode.Spring;
      }
    }

    public Control Control
    {
      get { return control; }
      set
      {
        control = value;
        host = value != null ? new ToolStripControlHost(value) : null;
        if (statusBar != null)
          statusBar.Arrange();
      }
    }

    internal ToolStripItem Item
    {
      get { return (ToolStripItem)host ?? label; }
    }
  }
}
