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
  /// <summary>A list of entries (such as recently used files): a menu item whose sub-items are the entries.
  /// Clicking an entry selects it and raises ToolClick with it.</summary>
  public class ListTool : ToolBase
  {
    private ListToolItemsCollection listToolItems;

    public ListTool(string key) : base(key)
    {
      listToolItems = new ListToolItemsCollection(this);
    }

    public ListToolItemsCollection ListToolItems
    {
      get
      {
        ListTool root = RootTool as ListTool;
        return (root ?? this).listToolItems;
      }
    }

    public int MaxItemsToDisplay { get; set; } = 4;

    public bool DisplayCheckmark { get; set; }

    private ListToolItem selectedItem;

    public ListToolItem SelectedItem
    {
      get
      {
        ListTool root = RootTool as ListTool;
        return (root ?? this).selectedItem;
      }
      set
      {
        ListTool root = RootTool as ListTool;
        (root ?? this).selectedItem = value;
      }
    }

    internal override ToolStripItem CreateItemCore(bool inMenu)
    {
      ToolStripDropDownItem item;
      if (inMenu)
        item = new ToolStripMenuItem();
      else
        item = new ToolStripDropDownButton();
      return item;
    }

    internal override void SyncItem(ToolStripItem item)
    {
      base.SyncItem(item);
      ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
      if (dropDownItem == null)
        return;
      // Entries become sub-items of the tool's item here, whereas Infragistics lists a ListTool's
      // entries directly in the menu that holds it.
      dropDownItem.DropDownItems.Clear();
      int count = 0;
      foreach (ListToolItem entry in ListToolItems)
      {
        if (count++ >= MaxItemsToDisplay)
          break;
        ListToolItem current = entry;
        ToolStripMenuItem entryItem = new ToolStripMenuItem(entry.Text ?? entry.Key);
        entryItem.Name = entry.Key;
        entryItem.Tag = entry;
        entryItem.Checked = DisplayCheckmark && entry.Checked;
        entryItem.Click += delegate { ItemClicked(item, current); };
        dropDownItem.DropDownItems.Add(entryItem);
      }
    }

    internal override void OnItemClick(ListToolItem listToolItem)
    {
      if (listToolItem == null)
        return;
      SelectedItem = listToolItem;
      RaiseToolClick(listToolItem);
    }
  }
}
