// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
  /// <summary>A pane that hosts a control: a tab page of its dock area.</summary>
  public class DockableControlPane : DockablePaneBase
  {
    private Control control;
    internal TabPage page;

    public DockableControlPane(string key, string text, Control control) : base(key)
    {
      Text = text;
      this.control = control;
    }

    public DockableControlPane(Control control) : this(control != null ? control.Name : null, control != null ? control.Text : null, control)
    {
    }

    public Control Control
    {
      get { return control; }
    }

    /// <summary>Brings the pane to the front of its area and focuses its control.</summary>
    public void Activate()
    {
      if (page != null)
      {
        TabControl tabs = page.Parent as TabControl;
        if (tabs != null)
          tabs.SelectedTab = page;
      }
      if (control != null)
        control.Focus();
    }

    internal TabPage EnsurePage()
    {
      if (page == null)
      {
        page = new TabPage(Text);
        page.Name = Key;
        page.Tag = this;
        if (control != null)
        {
          control.Dock = DockStyle.Fill;
          page.Controls.Add(control);
        }
      }
      return page;
    }

    internal void DropPage()
    {
      if (page != null)
      {
        if (control != null && control.Parent == page)
          page.Controls.Remove(control);
        if (page.Parent != null)
          page.Parent.Controls.Remove(page);
        page.Dispose();
        page = null;
      }
    }

    internal override void OnTextChanged()
    {
      if (page != null)
        page.Text = Text;
    }
  }
}
