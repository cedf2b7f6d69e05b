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
  /// <summary>A tab of the ribbon: a tab page with one strip that shows its groups one after another, each
  /// begun by its caption.</summary>
  public class RibbonTab : KeyedSubObjectBase
  {
    private readonly RibbonGroupsCollection groups;
    private string caption;
    private bool visible = true;
    internal Ribbon ribbon;
    private TabPage page;
    private ToolStrip strip;

    public RibbonTab(string key) : base(key)
    {
      groups = new RibbonGroupsCollection(this);
    }

    public RibbonTab(string key, string caption) : this(key)
    {
      this.caption = caption;
    }

    public string Caption
    {
      get { return caption ?? Key; }
      set
      {
        caption = value;
        if (page != null)
          page.Text = Caption;
      }
    }

    public bool Visible
    {
      get { return visible; }
      set
      {
        visible = value;
        if (ribbon != null)
          ribbon.Arrange();
      }
    }

    public RibbonGroupsCollection Groups
    {
      get { return groups; }
    }

    public Ribbon Ribbon
    {
      get { return ribbon; }
    }

    internal UltraToolbarsManager Manager
    {
      get { return ribbon != null ? ribbon.Manager : null; }
    }

    internal TabPage EnsurePage()
    {
      if (page == null)
      {
        page = new TabPage(Caption);
        page.Name = Key;
        page.Tag = this;
        strip = new ToolStrip();
        strip.Dock = DockStyle.Fill;
        strip.Tag = this;
        page.Controls.Add(strip);
        Refresh();
      }
      return page;
    }

    internal void DropPage()
    {
      if (page != null)
      {
        page.Dispose();
        page = null;
        strip = null;
      }
    }

    internal void Refresh()
    {
      if (strip == null)
        return;
      strip.Items.Clear();
      foreach (RibbonGroup group in groups)
      {
        if (!group.Visible)
          continue;
        if (strip.Items.Count > 0)
          strip.Items.Add(new ToolStripSeparator());
        ToolStripLabel label = new ToolStripLabel(group.Caption);
        label.Name = group.Key;
        label.Tag = group;
        strip.Items.Add(label);
        foreach (ToolBase tool in group.Tools)
          strip.Items.Add(tool.CreateItem(false));
      }
    }
  }
}
