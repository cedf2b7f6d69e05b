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
  /// <summary>A group of tools on a ribbon tab: a group box with the caption, holding a strip of the tools.</summary>
  public class RibbonGroup : KeyedSubObjectBase, IToolsOwner
  {
    private readonly ToolsCollection tools;
    private string caption;
    private bool visible = true;
    internal RibbonTab tab;
    private GroupBox box;
    private ToolStrip strip;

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
      set
      {
        caption = value;
        if (box != null)
          box.Text = Caption;
      }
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

    IEnumerable<KeyValuePair<ToolStrip, bool>> IToolsOwner.Strips
    {
      get
      {
        if (strip != null)
          yield return new KeyValuePair<ToolStrip, bool>(strip, false);
      }
    }

    internal GroupBox EnsureBox()
    {
      if (box == null)
      {
        box = new GroupBox();
        box.Name = Key;
        box.Text = Caption;
        box.Tag = this;
        box.AutoSize = true;
        strip = new ToolStrip();
        strip.Dock = DockStyle.Fill;
        strip.GripStyle = ToolStripGripStyle.Hidden;
        box.Controls.Add(strip);
        ToolsCollection.Fill(strip, tools, false);
      }
      return box;
    }

    private void Refresh()
    {
      if (tab != null)
        tab.Refresh();
    }
  }
}
