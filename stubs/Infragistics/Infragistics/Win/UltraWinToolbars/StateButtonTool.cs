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
  /// <summary>A button that is checked or not: a checked menu item or a toggle button. A change of its
  /// state, by a click or in code, raises ToolClick.</summary>
  public class StateButtonTool : ToolBase
  {
    private bool isChecked;

    public StateButtonTool(string key) : base(key)
    {
    }

    public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

    public bool Checked
    {
      get
      {
        StateButtonTool root = RootTool as StateButtonTool;
        return (root ?? this).isChecked;
      }
      set
      {
        StateButtonTool root = (RootTool as StateButtonTool) ?? this;
        if (root.isChecked == value)
          return;
        root.isChecked = value;
        foreach (ToolBase user in root.SharedProps.Users)
          user.SyncItems();
        RaiseToolClick(null);
      }
    }

    /// <summary>Sets the checked state without raising ToolClick.</summary>
    public void InitializeChecked(bool value)
    {
      StateButtonTool root = (RootTool as StateButtonTool) ?? this;
      root.isChecked = value;
      foreach (ToolBase user in root.SharedProps.Users)
        user.SyncItems();
    }

    internal override void SyncItem(ToolStripItem item)
    {
      base.SyncItem(item);
      ToolStripMenuItem menuItem = item as ToolStripMenuItem;
      if (menuItem != null)
        menuItem.Checked = Checked;
      ToolStripButton button = item as ToolStripButton;
      if (button != null)
        button.Checked = Checked;
    }

    internal override void OnItemClick(ListToolItem listToolItem)
    {
      Checked = !Checked;
    }
  }
}
