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
  /// <summary>A menu of tools: a menu item with a drop-down (or a drop-down button on a toolbar). All
  /// instances show the root menu's tools.</summary>
  public class PopupMenuTool : PopupToolBase, IToolsOwner
  {
    private ToolsCollection tools;

    public PopupMenuTool(string key) : base(key)
    {
      tools = new ToolsCollection(this);
    }

    public ToolsCollection Tools
    {
      get
      {
        PopupMenuTool root = RootTool as PopupMenuTool;
        return (root ?? this).tools;
      }
    }

    public ToolbarSettings Settings { get; } = new ToolbarSettings();

    UltraToolbarsManager IToolsOwner.Manager
    {
      get { return ToolbarsManager; }
    }

    IEnumerable<KeyValuePair<ToolStrip, bool>> IToolsOwner.Strips
    {
      get
      {
        PopupMenuTool root = (RootTool as PopupMenuTool) ?? this;
        foreach (ToolBase user in root.SharedProps.Users)
          foreach (ToolStripItem item in user.Items)
          {
            ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
            if (dropDownItem != null)
              yield return new KeyValuePair<ToolStrip, bool>(dropDownItem.DropDown, true);
          }
      }
    }

    /// <summary>A menu item, or on a toolbar a drop-down button; with a segmented arrow the button part
    /// (a split button, or a click on the menu item) raises ToolClick.</summary>
    internal override ToolStripItem CreateItemCore(bool inMenu)
    {
      bool segmented = DropDownArrowStyle == DropDownArrowStyle.Segmented || DropDownArrowStyle == DropDownArrowStyle.SegmentedStateButton;
      ToolStripDropDownItem item;
      if (inMenu)
      {
        item = new ToolStripMenuItem();
        if (segmented)
          item.Click += delegate { ItemClicked(item, null); };
      }
      else if (segmented)
      {
        ToolStripSplitButton split = new ToolStripSplitButton();
        split.ButtonClick += delegate { ItemClicked(split, null); };
        item = split;
      }
      else
        item = new ToolStripDropDownButton();
      ToolsCollection.Fill(item.DropDown, Tools, true);
      item.DropDownOpening += delegate { ToolsCollection.Fill(item.DropDown, Tools, true); };
      return item;
    }

    /// <summary>Opens the drop-down of this menu's first shown item, or else a context menu at the mouse.</summary>
    public void ShowPopup()
    {
      foreach (ToolBase user in SharedProps.Users)
        foreach (ToolStripItem item in user.Items)
        {
          ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
          if (dropDownItem != null && dropDownItem.Owner != null && dropDownItem.Owner.Visible)
          {
            dropDownItem.ShowDropDown();
            return;
          }
        }
      CreateContextMenu().Show(Cursor.Position);
    }

    /// <summary>A context menu with this menu's tools, filled each time it opens.</summary>
    internal ContextMenuStrip CreateContextMenu()
    {
      ContextMenuStrip menu = new ContextMenuStrip();
      menu.Name = Key;
      ToolsCollection.Fill(menu, Tools, true);
      menu.Opening += delegate { ToolsCollection.Fill(menu, Tools, true); };
      return menu;
    }
  }
}
