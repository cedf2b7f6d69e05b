// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabbedMdi
{
  /// <summary>Shows the MDI children of its form as tabs: while enabled, a strip at the top of the form has
  /// a button for each child that activates it.</summary>
  public class UltraTabbedMdiManager : Component, ISupportInitialize
  {
    private readonly MdiTabSettings tabSettings = new MdiTabSettings();
    private readonly MdiTabGroupSettings tabGroupSettings = new MdiTabGroupSettings();
    private Form mdiParent;
    private bool enabled = true;
    private ToolStrip strip;

    public UltraTabbedMdiManager()
    {
    }

    public UltraTabbedMdiManager(IContainer container) : this()
    {
      if (container != null)
        container.Add(this);
    }

    public MdiTabSettings TabSettings
    {
      get { return tabSettings; }
    }

    public MdiTabGroupSettings TabGroupSettings
    {
      get { return tabGroupSettings; }
    }

    /// <summary>
    /// Splitter settings are only stored here; Infragistics uses them for the splitters between tab
    /// groups.
    /// </summary>
    public UIElementBorderStyle SplitterBorderStyle { get; set; }

    public int SplitterWidth { get; set; }

    public Form MdiParent
    {
      get { return mdiParent; }
      set
      {
        if (mdiParent != null)
          mdiParent.MdiChildActivate -= OnMdiChildActivate;
        mdiParent = value;
        if (mdiParent != null)
          mdiParent.MdiChildActivate += OnMdiChildActivate;
        RefreshTabs();
      }
    }

    public bool Enabled
    {
      get { return enabled; }
      set
      {
        enabled = value;
        RefreshTabs();
      }
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
      RefreshTabs();
    }

    private void OnMdiChildActivate(object sender, EventArgs e)
    {
      RefreshTabs();
    }

    private void RefreshTabs()
    {
      if (mdiParent == null)
        return;
      if (strip == null)
      {
        strip = new ToolStrip();
        strip.Name = "MdiTabs";
        strip.Dock = DockStyle.Top;
        mdiParent.Controls.Add(strip);
      }
      strip.Visible = enabled;
      strip.Items.Clear();
      if (!enabled || !mdiParent.IsMdiContainer)
        return;
      foreach (Form child in mdiParent.MdiChildren)
      {
        Form current = child;
        // A button keeps the child's text from the last refresh, while Infragistics tabs follow a
        // renamed form.
        ToolStripButton button = new ToolStripButton(child.Text);
        button.Checked = mdiParent.ActiveMdiChild == child;
        button.Click += delegate { current.Activate(); };
        strip.Items.Add(button);
      }
    }
  }
}
