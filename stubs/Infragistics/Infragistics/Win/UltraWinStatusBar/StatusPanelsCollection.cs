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
  /// <summary>The panels of the status bar.</summary>
  public class StatusPanelsCollection : KeyedCollection<UltraStatusPanel>
  {
    private readonly UltraStatusBar owner;

    internal StatusPanelsCollection(UltraStatusBar owner)
    {
      this.owner = owner;
    }

    public UltraStatusPanel Add(PanelStyle style)
    {
      UltraStatusPanel panel = new UltraStatusPanel();
      panel.Style = style;
      Add(panel);
      return panel;
    }

    public UltraStatusPanel Add(string key, PanelStyle style)
    {
      UltraStatusPanel panel = Add(style);
      panel.Key = key;
      return panel;
    }

    public int Add(UltraStatusPanel panel)
    {
      panel.statusBar = owner;
      List.Add(panel);
      owner.Arrange();
      return List.Count - 1;
    }

    public void AddRange(UltraStatusPanel[] panels)
    {
      foreach (UltraStatusPanel panel in panels)
        Add(panel);
    }

    public void Clear()
    {
      List.Clear();
      owner.Arrange();
    }
  }
}
