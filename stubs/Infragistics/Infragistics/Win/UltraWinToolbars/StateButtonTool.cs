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
  /// <summary>A button that is checked or not: a checked menu item or a toggle button. Checking it, by a
  /// click or in code, raises ToolClick; in an option set it unchecks the others of the set.</summary>
  public class StateButtonTool : ToolBase
  {
    private bool isChecked;
    private string optionSetKey;

    public StateButtonTool(string key) : base(key)
    {
    }

    public StateButtonTool(string key, string optionSetKey) : base(key)
    {
      this.optionSetKey = optionSetKey;
    }

    public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

    public string OptionSetKey
    {
      get
      {
        StateButtonTool root = RootTool as StateButtonTool;
        return root != null ? root.optionSetKey : optionSetKey;
      }
      set
      {
        StateButtonTool root = RootTool as StateButtonTool;
        (root ?? this).optionSetKey = value;
      }
    }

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
        if (value)
          UncheckOthersOfOptionSet(root);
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
      if (value)
        UncheckOthersOfOptionSet(root);
      foreach (ToolBase user in root.SharedProps.Users)
        user.SyncItems();
    }

    private void UncheckOthersOfOptionSet(StateButtonTool root)
    {
      UltraToolbarsManager manager = root.ToolbarsManager;
      if (manager == null || string.IsNullOrEmpty(root.optionSetKey))
        return;
      foreach (ToolBase tool in manager.Tools)
      {
        StateButtonTool other = tool as StateButtonTool;
        if (other != null && other != root && other.isChecked && string.Equals(other.optionSetKey, root.optionSetKey, StringComparison.OrdinalIgnoreCase))
        {
          other.isChecked = false;
          foreach (ToolBase user in other.SharedProps.Users)
            user.SyncItems();
        }
      }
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
      UltraToolbarsManager manager = RootTool.ToolbarsManager;
      OptionSet set = manager != null && !string.IsNullOrEmpty(OptionSetKey) && manager.OptionSets.Exists(OptionSetKey) ? manager.OptionSets[OptionSetKey] : null;
      if (Checked && set != null && !set.AllowAllUp)
        RaiseToolClick(null);
      else
        Checked = !Checked;
    }
  }
}
