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
  /// <summary>The tabs of the tab control.</summary>
  public class UltraTabsCollection : IEnumerable<UltraTab>, IEnumerable
  {
    private readonly List<UltraTab> tabs = new List<UltraTab>();

    public int Count
    {
      get { return tabs.Count; }
    }

    public UltraTab this[int index]
    {
      get { return tabs[index]; }
    }

    public void AddRange(UltraTab[] newTabs)
    {
      tabs.AddRange(newTabs);
    }

    public IEnumerator<UltraTab> GetEnumerator()
    {
      return tabs.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return tabs.GetEnumerator();
    }
  }
}
