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
  /// <summary>A tab of the ribbon: a tab page that shows its groups side by side.</summary>
  public class RibbonTab : KeyedSubObjectBase
  {
    private readonly RibbonGroupsCollection groups;
    private string caption;
    private bool visible = true;
    internal Ribbon ribbon;
    private TabPage page;
    private FlowLayoutPanel panel;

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
        panel = new FlowLayoutPanel();
        panel.Dock = DockStyle.Fill;
        page.Controls.Add(panel);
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
        panel = null;
      }
    }

    internal void Refresh()
    {
      if (panel == null)
        return;
      panel.SuspendLayout();
      panel.Controls.Clear();
      foreach (RibbonGroup group in groups)
        if (group.Visible)
          panel.Controls.Add(group.EnsureBox());
      panel.ResumeLayout();
    }
  }
}
