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
  /// <summary>A drop-down list of values: a combo box on a toolbar or in a menu. Choosing an entry sets
  /// the selection and raises the manager's ToolValueChanged. All instances share the root's list.</summary>
  public class ComboBoxTool : ToolBase
  {
    private ValueList valueList;
    private string text;
    private bool syncing;

    public ComboBoxTool(string key) : base(key)
    {
      ValueList = new ValueList();
    }

    private ComboBoxTool Root
    {
      get { return (RootTool as ComboBoxTool) ?? this; }
    }

    public ValueList ValueList
    {
      get { return Root.valueList; }
      set
      {
        ComboBoxTool root = Root;
        if (root.valueList != null)
          root.valueList.ValueListItems.Changed -= root.OnItemsChanged;
        root.valueList = value ?? new ValueList();
        root.valueList.ValueListItems.Changed += root.OnItemsChanged;
        SyncAllInstances();
      }
    }

    public ValueListItem SelectedItem
    {
      get
      {
        ValueList list = ValueList;
        int index = list.SelectedIndex;
        return index >= 0 && index < list.ValueListItems.Count ? list.ValueListItems[index] : null;
      }
      set
      {
        ValueList.SelectedIndex = value != null ? ValueList.ValueListItems.IndexOf(value) : -1;
        SyncAllInstances();
      }
    }

    public int SelectedIndex
    {
      get { return ValueList.SelectedIndex; }
      set
      {
        ValueList.SelectedIndex = value;
        SyncAllInstances();
      }
    }

    public object Value
    {
      get
      {
        ValueListItem item = SelectedItem;
        return item != null ? item.DataValue : null;
      }
    }

    public string Text
    {
      get
      {
        ValueListItem item = SelectedItem;
        return item != null ? item.DisplayText : (Root.text ?? string.Empty);
      }
      set
      {
        Root.text = value;
        SyncAllInstances();
      }
    }

    private void OnItemsChanged(object sender, EventArgs e)
    {
      SyncAllInstances();
    }

    internal override ToolStripItem CreateItemCore(bool inMenu)
    {
      ToolStripComboBox combo = new ToolStripComboBox();
      // The box is always a fixed list, so the Text setter never shows in it; Infragistics also
      // offers an editable ComboBoxTool.
      combo.DropDownStyle = ComboBoxStyle.DropDownList;
      combo.SelectedIndexChanged += delegate
      {
        if (syncing)
          return;
        ValueList.SelectedIndex = combo.SelectedIndex;
        UltraToolbarsManager manager = ToolbarsManager ?? RootTool.ToolbarsManager;
        if (manager != null)
          manager.OnToolValueChanged(this);
      };
      return combo;
    }

    internal override void SyncItem(ToolStripItem item)
    {
      base.SyncItem(item);
      ToolStripComboBox combo = item as ToolStripComboBox;
      if (combo == null)
        return;
      syncing = true;
      try
      {
        ValueList list = ValueList;
        combo.Items.Clear();
        foreach (ValueListItem entry in list.ValueListItems)
          combo.Items.Add(entry.DisplayText);
        combo.SelectedIndex = list.SelectedIndex < combo.Items.Count ? list.SelectedIndex : -1;
        combo.ToolTipText = SharedProps.ToolTipText;
      }
      finally
      {
        syncing = false;
      }
    }
  }
}
