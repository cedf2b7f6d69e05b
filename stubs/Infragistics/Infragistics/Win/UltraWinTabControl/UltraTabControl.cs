// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
  /// <summary>A tab control: its pages are the tabs' page controls; the shared controls page is kept
  /// out of the tabs.</summary>
  public class UltraTabControl : TabControl, ISupportInitialize
  {
    private readonly UltraTabsCollection tabs = new UltraTabsCollection();

    public UltraTabsCollection Tabs
    {
      get { return tabs; }
    }

    public UltraTabSharedControlsPage SharedControlsPage { get; set; }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    protected override Control.ControlCollection CreateControlsInstance()
    {
      return new PageCollection(this);
    }

    /// <summary>Takes the tab pages and leaves out the shared controls page.</summary>
    private class PageCollection : TabControl.ControlCollection
    {
      public PageCollection(TabControl owner) : base(owner)
      {
      }

      public override void Add(Control value)
      {
        if (value is UltraTabSharedControlsPage)
          return;
        base.Add(value);
      }
    }
  }
}
