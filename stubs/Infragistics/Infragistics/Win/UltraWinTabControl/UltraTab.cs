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
  /// <summary>A tab of the tab control: its text is the text of its page.</summary>
  public class UltraTab
  {
    private UltraTabPageControl tabPage;
    private string text;

    public UltraTab()
    {
    }

    public UltraTab(string key)
    {
      Key = key;
    }

    public string Key { get; set; }

    public string ForceApplyResources { get; set; }

    public string Text
    {
      get { return text; }
      set
      {
        text = value;
        if (tabPage != null)
          tabPage.Text = value;
      }
    }

    public UltraTabPageControl TabPage
    {
      get { return tabPage; }
      set
      {
        tabPage = value;
        if (tabPage != null && text != null)
          tabPage.Text = text;
      }
    }
  }
}
