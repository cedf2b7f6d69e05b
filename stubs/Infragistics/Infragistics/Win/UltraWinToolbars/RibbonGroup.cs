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
  /// <summary>A group of tools on a ribbon tab: a captioned section of the tab's strip.</summary>
  public class RibbonGroup : KeyedSubObjectBase, IToolsOwner
  {
    private readonly ToolsCollection tools;
    private string caption;
    private bool visible = true;
    internal RibbonTab tab;

    public RibbonGroup(string key) : base(key)
    {
      tools = new ToolsCollection(this);
    }

    public RibbonGroup(string key, string caption) : this(key)
    {
      this.caption = caption;
    }

    public string Caption
    {
      get { return caption ?? string.Empty; }
      set { caption = value; Refresh(); }
    }

    public bool Visible
    {
      get { return visible; }
      set { visible = value; Refresh(); }
    }

    public ToolsCollection Tools
    {
      get { return tools; }
    }

    public RibbonTab Tab
    {
      get { return tab; }
    }

    UltraToolbarsManager IToolsOwner.Manager
    {
      get { return tab != null ? tab.Manager : null; }
    }

    void IToolsOwner.ToolsChanged()
    {
      Refresh();
    }

    private void Refresh()
    {
      if (tab != null)
        tab.Refresh();
    }
  }
}
